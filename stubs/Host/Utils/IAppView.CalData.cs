// Stand-in for the host program's view interface (CalroVex.Utils.IAppView), the part the calibration
// results settings use: the document a view shows.
namespace CalroVex.Utils
{
    public partial interface IAppView
    {
        /// <summary>The document the view shows.</summary>
        IAppDoc Doc { get; }
    }
}
