using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

using System.Windows.Forms;

using Autodesk.AECC.Interop.Pipe;

/// <summary>
/// Holds the COM interop connection to the pipe application and its active document, obtained once
/// when an instance is created.
/// </summary>
public class MyC3DUtilities
{
    #region Member Variables
    // Variable Declarations
    // To be used by PIPE Commands

    //Active AutoCAD app
    private Autodesk.AutoCAD.Interop.AcadApplication _AcadApp;
    private Autodesk.AECC.Interop.UiPipe.AeccPipeApplication _AeccPipeApp;
    private Autodesk.AECC.Interop.Pipe.AeccPipeDatabase _AeccPipeDb;
    private Autodesk.AECC.Interop.UiPipe.AeccPipeDocument _AeccPipeDoc;

    #endregion Member Variables

    #region Properties

    // To be used by classes other than this
    public Autodesk.AECC.Interop.UiPipe.AeccPipeDocument AeccPipeDoc
    {
        get { return _AeccPipeDoc; }
        set { _AeccPipeDoc = value; }
    }
    #endregion Properties

    /// <summary>
    /// Must run inside an AutoCAD session, since it casts the running application's COM object; the
    /// ProgID string pins the interop to one specific pipe application version.
    /// </summary>
    public MyC3DUtilities()
    {
        // Get a pointer to the AutoCAD application connection.
        _AcadApp = (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;

        // Get a pointer to the AECC Pipe applications for the version specified
        _AeccPipeApp = _AcadApp.GetInterfaceObject("AeccXUiPipe.AeccPipeApplication.13.2");

        // The document is captured at construction, so later switching drawings does not refresh
        // it.
        _AeccPipeDoc = (Autodesk.AECC.Interop.UiPipe.AeccPipeDocument)_AeccPipeApp.ActiveDocument;
    }
}
