using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Example
{
    /// <summary>
    /// The example host: does the host's part for the plug-in, on the stand-in in stubs/. It opens a
    /// small drawing, loads BelvaFen.dll and runs the commands typed at its "Command:" prompt; the
    /// names on its command line are the pickfirst set.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Dictionary<string, ObjectId> entities = OpenSampleDrawing();
            Application.DocumentManager.MdiActiveDocument.Editor
                .SetImpliedSelection(args.Where(entities.ContainsKey).Select(name => entities[name]).ToArray());
            DescribeParts(entities).ForEach(Console.WriteLine);
            while (true)
            {
                Console.Write("Command: ");
                string command = Console.ReadLine()?.Trim();
                if (command == null)
                    return;
                if (command.Length == 0)
                    continue;
                if (!RunCommand(command))
                    Console.WriteLine("Unknown command: " + command);
                else
                {
                    Console.WriteLine();
                    DescribeParts(entities).ForEach(Console.WriteLine);
                }
            }
        }

        /// <summary>
        /// Opens a new drawing with two parts lists, pipes P1 to P3, structures S1 and S2, the
        /// profile-view part PV1 of P3 and the line L1, and returns its entities by name.
        /// </summary>
        public static Dictionary<string, ObjectId> OpenSampleDrawing()
        {
            Database db = Application.DocumentManager.Add().Database;
            PartsListCollection partsLists = CivilApplication.ActiveDocument.Styles.PartsListSet;
            PartsList standard = partsLists.Add("Standard");
            PartFamily concrete = standard.AddPartFamily("Concrete Pipe", DomainType.Pipe, "15 inch", "12 inch", "18 inch");
            standard.AddPartFamily("PVC Pipe", DomainType.Pipe, "8 inch", "6 inch");
            PartFamily manhole = standard.AddPartFamily("Concentric Manhole", DomainType.Structure, "60 inch", "48 inch");
            standard.AddPartFamily("Rectangular Inlet", DomainType.Structure, "2x3 ft", "2x2 ft");
            PartsList sanitary = partsLists.Add("Sanitary");
            sanitary.AddPartFamily("Ductile Iron Pipe", DomainType.Pipe, "10 inch", "8 inch");
            sanitary.AddPartFamily("Eccentric Manhole", DomainType.Structure, "48 inch", "60 inch");

            Dictionary<string, ObjectId> entities = new Dictionary<string, ObjectId>();
            foreach (Entity entity in new Entity[] {
                new Pipe("P1", concrete.ObjectId, concrete[0]), new Pipe("P2", concrete.ObjectId, concrete[0]),
                new Pipe("P3", concrete.ObjectId, concrete[1]), new Structure("S1", manhole.ObjectId, manhole[0]),
                new Structure("S2", manhole.ObjectId, manhole[1]) })
                entities.Add(entity.Name, db.Add(entity));
            entities.Add("PV1", db.Add(new ProfileViewPart("PV1", entities["P3"])));
            entities.Add("L1", db.Add(new Entity("L1")));
            return entities;
        }

        /// <summary>
        /// Each part among the entities: its name, family and size.
        /// </summary>
        public static List<string> DescribeParts(Dictionary<string, ObjectId> entities)
        {
            using (Transaction tr = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
                return entities.Values.Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<Part>()
                    .Select(part => part.Name + ": " + part.PartFamilyName + ", " + part.PartSizeName).ToList();
        }

        /// <summary>
        /// Runs the plug-in's command of that name, ignoring case, as the host does: the method of
        /// BelvaFen.dll marked with it, on a new instance of its class. False when there is none.
        /// </summary>
        public static bool RunCommand(string name)
        {
            MethodInfo method = Assembly.Load("BelvaFen").GetTypes().SelectMany(type => type.GetMethods())
                .FirstOrDefault(m => string.Equals(m.GetCustomAttribute<CommandMethodAttribute>()?.Name, name, StringComparison.OrdinalIgnoreCase));
            if (method == null)
                return false;
            method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType), null);
            return true;
        }
    }
}
