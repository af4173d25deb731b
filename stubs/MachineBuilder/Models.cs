// Stand-in for the machine-model library (MachineBuilder.Models), which is not part of this
// project: a model is a tree of components, and containers hold further components.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MachineBuilder.Models;

public class Component
{
}

public class Toolpath : Component
{
}

public class Container : Component
{
    public Collection<Component> Components { get; } = new Collection<Component>();

    /// <summary>
    /// Adds to <paramref name="found"/> every <typeparamref name="T"/> among
    /// <paramref name="components"/> and, recursively, among the components of nested containers.
    /// </summary>
    public static void FlattenFind<T>(IEnumerable<Component> components, Collection<T> found) where T : Component
    {
        foreach (var component in components)
        {
            if (component is T match)
                found.Add(match);
            if (component is Container container)
                FlattenFind(container.Components, found);
        }
    }
}

public class MachineModel : Container
{
}
