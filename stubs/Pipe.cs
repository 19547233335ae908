// Stand-in for the host: the part of its pipe COM interface (Autodesk.AECC.Interop.*) that the plug-in
// calls, over the active in-memory drawing. It is not the host; COM is not used: the host's COM
// application makes the class whose ProgId attribute is asked for.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.AECC.Interop.Pipe;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.AECC.Interop.UiPipe
{
    [ProgId("AeccXUiPipe.AeccPipeApplication.13.2")]
    public class AeccPipeApplication
    {
        public AeccPipeDocument ActiveDocument =>
            new AeccPipeDocument(AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database);
    }

    public class AeccPipeDocument
    {
        internal AeccPipeDocument(Database database) { Settings = new AeccPipeSettingsRoot(new AeccPartLists(database)); }

        public AeccPipeSettingsRoot Settings { get; }
    }
}

namespace Autodesk.AECC.Interop.Pipe
{
    public class AeccPipeSettingsRoot
    {
        internal AeccPipeSettingsRoot(AeccPartLists partLists) { PartLists = partLists; }

        public AeccPartLists PartLists { get; }
    }

    /// <summary>
    /// The parts lists of a drawing.
    /// </summary>
    public class AeccPartLists : IEnumerable<AeccPartList>
    {
        readonly Database database;

        internal AeccPartLists(Database database) { this.database = database; }

        public IEnumerator<AeccPartList> GetEnumerator() =>
            database.PartsLists.Select(id => new AeccPartList(((PartsList)database.Get(id)).Name)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class AeccPartList
    {
        internal AeccPartList(string name) { Name = name; }

        public string Name { get; }
    }

    public class AeccPipeDatabase { }
}
