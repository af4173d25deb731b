// Stand-in for the GAF renderer's machine scene, which is not rebuilt here: it keeps the model
// and has its window rebuild.
using MachineBuilder.Models;

internal unsafe class MachineGAFManager
{
    private readonly GAFControlWindow* window;
    private MachineModel machineModel;

    public MachineGAFManager(GAFControlWindow* window)
    {
        this.window = window;
    }

    public MachineModel MachineModel
    {
        get { return machineModel; }
        set
        {
            machineModel = value;
            GAFNative.RefreshControlWindow(window);
        }
    }
}
