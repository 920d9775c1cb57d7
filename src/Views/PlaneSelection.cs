using PCViews;

namespace ELNERIO.Views
{
    /// <summary>
    /// Adds nothing to FrmBasePlaneSelection; all behaviour is inherited.
    /// </summary>
    public class PlaneSelection : FrmBasePlaneSelection
    {
    }
}
