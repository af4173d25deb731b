/*
 * Holds no state; Dispose follows the standard pattern, routing to an overridable Dispose(bool)
 * that does nothing here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using MeltaTor;

namespace GAFControl.Interop;

public class ExpressionEvaluator : IDisposable
{
    public ExpressionEvaluator()
    {
    }

    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
