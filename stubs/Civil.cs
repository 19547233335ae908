// Stand-in for the host: the part of its .NET API (Autodesk.Civil.*) that the plug-in calls: parts lists,
// part families and sizes, pipes, structures and profile-view parts, in the in-memory drawing of
// AutoCAD.cs. It is not the host; it holds only what src/ calls, plus what a host program and the
// tests need to set up a drawing and to read a part's family and size back.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using HostException = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.Civil
{
    public enum DomainType { Pipe, Structure }

    public class CivilException : System.Exception { }
}

namespace Autodesk.Civil.ApplicationServices
{
    public static class CivilApplication
    {
        /// <summary>
        /// The civil side of the active drawing.
        /// </summary>
        public static CivilDocument ActiveDocument =>
            new CivilDocument(AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database);
    }

    public class CivilDocument
    {
        internal CivilDocument(Database database) { Styles = new CivilStyles(database.PartsLists); }

        public CivilStyles Styles { get; }
    }

    public class CivilStyles
    {
        internal CivilStyles(PartsListCollection partsLists) { PartsListSet = partsLists; }

        public PartsListCollection PartsListSet { get; }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>
    /// A pipe or a structure, of a part family and one of its sizes.
    /// </summary>
    public abstract class Part : Entity
    {
        ObjectId familyId, sizeId;

        protected Part(string name, ObjectId familyId, ObjectId sizeId) : base(name)
        {
            this.familyId = familyId;
            this.sizeId = sizeId;
        }

        public string PartFamilyName => ((PartFamily)ObjectId.Database.Get(familyId)).Name;

        public string PartSizeName => ((PartSize)ObjectId.Database.Get(sizeId)).Name;

        /// <summary>
        /// Gives the part a family of its own domain and a size of that family, or throws.
        /// </summary>
        public void SwapPartFamilyAndSize(ObjectId familyId, ObjectId sizeId)
        {
            PartFamily family = (PartFamily)ObjectId.Database.Get(familyId);
            if (family.Domain != (this is Pipe ? DomainType.Pipe : DomainType.Structure))
                throw new HostException("The part family " + family.Name + " is of another domain");
            if (!family.SizeIds.Contains(sizeId))
                throw new HostException("The part size is not of the family " + family.Name);
            this.familyId = familyId;
            this.sizeId = sizeId;
        }
    }

    public class Pipe : Part
    {
        public Pipe(string name, ObjectId familyId, ObjectId sizeId) : base(name, familyId, sizeId) { }
    }

    public class Structure : Part
    {
        public Structure(string name, ObjectId familyId, ObjectId sizeId) : base(name, familyId, sizeId) { }
    }

    /// <summary>
    /// A pipe or structure as drawn in a profile view.
    /// </summary>
    public class ProfileViewPart : Entity
    {
        public ProfileViewPart(string name, ObjectId modelPartId) : base(name) { ModelPartId = modelPartId; }

        public ObjectId ModelPartId { get; }
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    /// <summary>
    /// The parts lists of a drawing.
    /// </summary>
    public class PartsListCollection : IEnumerable<ObjectId>
    {
        readonly Database database;
        readonly List<ObjectId> ids = new List<ObjectId>();

        internal PartsListCollection(Database database) { this.database = database; }

        public ObjectId this[string name]
        {
            get
            {
                foreach (ObjectId id in ids)
                    if (((PartsList)database.Get(id)).Name == name)
                        return id;
                throw new HostException("No parts list is named " + name);
            }
        }

        /// <summary>
        /// Adds an empty parts list to the drawing.
        /// </summary>
        public PartsList Add(string name)
        {
            PartsList list = new PartsList(name);
            ids.Add(database.Add(list));
            return list;
        }

        public IEnumerator<ObjectId> GetEnumerator() => ids.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class PartsList : DBObject
    {
        readonly List<ObjectId> families = new List<ObjectId>();

        internal PartsList(string name) { Name = name; }

        public string Name { get; }

        public int PartFamilyCount => families.Count;

        public ObjectId this[int index] => families[index];

        public ObjectIdCollection GetPartFamilyIdsByDomain(DomainType domain)
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(families.Where(id => ((PartFamily)ObjectId.Database.Get(id)).Domain == domain));
            return ids;
        }

        /// <summary>
        /// Adds a family of the domain, with sizes of the given names, to the drawing and to this list.
        /// </summary>
        public PartFamily AddPartFamily(string name, DomainType domain, params string[] sizes)
        {
            PartFamily family = new PartFamily(name, domain);
            families.Add(ObjectId.Database.Add(family));
            family.SizeIds.AddRange(sizes.Select(size => ObjectId.Database.Add(new PartSize(size))));
            return family;
        }
    }

    public class PartFamily : DBObject
    {
        internal PartFamily(string name, DomainType domain)
        {
            Name = name;
            Domain = domain;
        }

        public string Name { get; }

        internal DomainType Domain { get; }

        internal List<ObjectId> SizeIds { get; } = new List<ObjectId>();

        public int PartSizeCount => SizeIds.Count;

        public ObjectId this[int index] => SizeIds[index];
    }

    public class PartSize : DBObject
    {
        internal PartSize(string name) { Name = name; }

        public string Name { get; }
    }
}
