using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Interop;

using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

using Autodesk.AutoCAD.DatabaseServices;
using applicationServices = Autodesk.AutoCAD.ApplicationServices.Application;
using applicationServicesCore = Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.EditorInput;

using System.Windows.Forms;
using System.Linq;

using System.Collections.Generic;
using Autodesk.AECC.Interop.Pipe;

namespace BelvaFen
{
    /// <summary>
    /// All state is held in static fields shared between the command and the size and family
    /// queries, so the dialog can set names that the command later reads.
    /// </summary>
    public class Commands
    {
        #region Public static properties
        /// <summary>
        /// Structure part family, this is being used to get all structure part size
        /// </summary>
        public static string g_sStructurePartFamilyName;

        /// <summary>
        /// Structure part size
        /// </summary>
        public static string g_sStructureName;

        /// <summary>
        /// Pipe part size
        /// </summary>
        public static string g_sPipeName;

        /// <summary>
        /// Pipe part family, this is being used to get all pipe part size
        /// </summary>
        public static string g_sPipePartFamilyName;
        /// <summary>
        /// Active part list
        /// </summary>
        public static string g_sPartListName;

        /// <summary>
        /// Object ID of the active part list
        /// </summary>
        public static ObjectId g_sPartListId;

        /// <summary>
        /// Active civil document
        /// </summary>
        public static CivilDocument g_oDocument;

        /// <summary>
        /// Document collection
        /// </summary>
        public static Autodesk.AutoCAD.ApplicationServices.DocumentCollection g_docCol;

        /// <summary>
        /// Current active document
        /// </summary>
        public static Autodesk.AutoCAD.ApplicationServices.Document g_doc;

        /// <summary>
        /// Transaction manager
        /// </summary>
        public static Autodesk.AutoCAD.DatabaseServices.TransactionManager g_tm;

        /// <summary>
        /// AutoCAD editor to print out message from the application in command line
        /// </summary>
        public static Editor g_ed;

        /// <summary>
        /// List of parts list
        /// </summary>
        public static Autodesk.Civil.DatabaseServices.Styles.PartsListCollection g_oPartsLists;
        #endregion

        /// <summary>
        /// This initialize the connection to AutoCAD, and AutoCAD's Civil3d
        /// </summary>
        #region C3D Console Command

        [CommandMethod("SwapParts")]
        public void SwapParts()
        {
            // The outer handlers show the error's message in a message box; failures from
            // GetBaseObjects or the COM connection end the command there.
            try
            {
                //Getting C3D/Autocad main objects
                GetBaseObjects();

                //Get connected to autocad
                MyC3DUtilities _AeccConnApp = new MyC3DUtilities();

                //get civil document
                CivilDocument oDocument = CivilApplication.ActiveDocument;

                // Get database instance
                Database db = applicationServices.DocumentManager
                    .MdiActiveDocument.Database;

                // Get editor instance
                Editor ed = applicationServices.DocumentManager
                    .MdiActiveDocument.Editor;

                try
                {
                    //Prompt to select the pipes/structures
                    PromptSelectionResult selRes = ed.SelectImplied();

                    // An Error status from SelectImplied means nothing was preselected, so the
                    // user is prompted instead; a pickfirst set is used as is.
                    if (selRes.Status == PromptStatus.Error)
                    {
                        PromptSelectionOptions optSS = new PromptSelectionOptions();
                        optSS.MessageForAdding = "\r\nSelect structures or pipes to swap parts: ";
                        selRes = ed.GetSelection(optSS);
                    }
                    else
                    {
                        // Clears the pickfirst set after it has been consumed so the grips do not
                        // stay on the swapped objects.
                        ed.SetImpliedSelection(new ObjectId[0]);
                    }

                    // Cancel or an empty selection skips all work, and no transaction is started.
                    if (selRes.Status == PromptStatus.OK)
                    {
                        using (Transaction tr = db.TransactionManager.StartTransaction())
                        {
                            try
                            {
                                // Show a form dialog
                                SwapPartsForm swapFormInstance = new SwapPartsForm();
                                // The dialog runs inside the open transaction; returning on
                                // anything but OK disposes the transaction uncommitted, so nothing
                                // is changed.
                                DialogResult dlgRes = applicationServices.ShowModalDialog(swapFormInstance);

                                // Ok was clicked?
                                if (dlgRes != DialogResult.OK)
                                    return;

                                // Came back from form-land.  Process the selection set.
                                ObjectId[] selObjs = selRes.Value.GetObjectIds();

                                foreach (ObjectId objectId in selObjs)
                                {

                                    // Open the selected object for write
                                    Autodesk.AutoCAD.DatabaseServices.Entity ent = (Autodesk.AutoCAD.DatabaseServices.Entity)tr.GetObject(objectId, OpenMode.ForWrite);
                                    // A part shown in a profile view is a separate entity; its
                                    // model part is opened instead so that the swap applies to the
                                    // real pipe or structure.
                                    if (ent is ProfileViewPart)
                                    {
                                        ProfileViewPart oPart = (ProfileViewPart)ent;
                                        ent = (Autodesk.AutoCAD.DatabaseServices.Entity)tr.GetObject(oPart.ModelPartId, OpenMode.ForWrite);
                                    }

                                    // Pipes and structures use the same parts list name but
                                    // different family and size names; any other entity type is
                                    // left untouched.
                                    if (ent is Autodesk.Civil.DatabaseServices.Pipe)
                                    {
                                        //find pipe part list given the name
                                        Autodesk.Civil.DatabaseServices.Styles.PartsList oPartsList =
                                                    (Autodesk.Civil.DatabaseServices.Styles.PartsList)tr
                                                    .GetObject(g_oPartsLists[g_sPartListName], OpenMode.ForWrite);

                                        //find part family and its size
                                        for(int i = 0; i < oPartsList.PartFamilyCount; i++)
                                        {
                                           // Families are matched by name only; if no family or
                                           // size matches, the entity is silently left as it was.
                                           Autodesk.Civil.DatabaseServices.Styles.PartFamily oPartFamily =
                                                (Autodesk.Civil.DatabaseServices.Styles.PartFamily)tr.GetObject(oPartsList[i],
                                                OpenMode.ForRead);
                                            // Every family with a matching name is searched, not
                                            // only the first one, so a duplicated family name can
                                            // trigger a second swap.
                                            if (oPartFamily.Name == g_sPipePartFamilyName)
                                            {
                                                for (int j = 0; j < oPartFamily.PartSizeCount; j++)
                                                {
                                                    Autodesk.Civil.DatabaseServices.Styles.PartSize oPartSize =
                                                        (Autodesk.Civil.DatabaseServices.Styles.PartSize)tr.GetObject(oPartFamily[j],
                                                        OpenMode.ForRead);

                                                    if (oPartSize.Name == g_sPipeName)
                                                    {
                                                        ((Part)ent).SwapPartFamilyAndSize(oPartFamily.ObjectId, oPartSize.ObjectId);
                                                        // This break leaves only the size loop, and the
                                                        // outer family loop keeps scanning.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (ent is Structure)
                                    {
                                        // Same search as the pipe branch, but it uses the
                                        // structure family and size names.
                                        Structure structure = (Structure)ent;

                                        //find structure part list given the name
                                        Autodesk.Civil.DatabaseServices.Styles.PartsList oPartsList =
                                                    (Autodesk.Civil.DatabaseServices.Styles.PartsList)tr
                                                    .GetObject(g_oPartsLists[g_sPartListName], OpenMode.ForWrite);

                                        //find part family and its size
                                        for (int i = 0; i < oPartsList.PartFamilyCount; i++)
                                        {
                                            Autodesk.Civil.DatabaseServices.Styles.PartFamily oPartFamily =
                                                 (Autodesk.Civil.DatabaseServices.Styles.PartFamily)tr.GetObject(oPartsList[i],
                                                 OpenMode.ForRead);
                                            // Only the name is compared and not the domain, so a
                                            // pipe family named like the structure family would
                                            // also match here.
                                            if (oPartFamily.Name == g_sStructurePartFamilyName)
                                            {
                                                for (int j = 0; j < oPartFamily.PartSizeCount; j++)
                                                {
                                                    Autodesk.Civil.DatabaseServices.Styles.PartSize oPartSize =
                                                        (Autodesk.Civil.DatabaseServices.Styles.PartSize)tr.GetObject(oPartFamily[j],
                                                        OpenMode.ForRead);

                                                    if (oPartSize.Name == g_sStructureName)
                                                    {
                                                        // The swap happens on the entity opened for write in
                                                        // this transaction and is kept only if the
                                                        // transaction commits.
                                                        structure.SwapPartFamilyAndSize(oPartFamily.ObjectId, oPartSize.ObjectId);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Commit the changes and dispose of the transaction
                                tr.Commit();
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception ex)
                            {
                                // After an AutoCAD runtime error, every swap made so far in this
                                // selection is rolled back together.
                                ed.WriteMessage(ex.Message);
                                tr.Abort();
                            }
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    // Catches errors raised while selecting, outside the transaction.
                    MessageBox.Show("Tertiary Try Catch");
                    ed.WriteMessage(ex.Message);
                }
            }
            catch(Autodesk.AutoCAD.Runtime.Exception e)
            {
                MessageBox.Show(e.Message);
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
            }
        }
        #endregion C3D Console Command

        #region METHODS

        /// <summary>
        /// Getting C3D/Autocad main objects
        /// </summary>
        /// <returns>True, initialized needed variables</returns>
        public bool GetBaseObjects()
        {
            // Reads the active civil document each call, so the statics always follow the drawing
            // that is active when the command starts.
            g_oDocument = CivilApplication.ActiveDocument;
            g_docCol = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
            g_doc = g_docCol.MdiActiveDocument;
            g_tm = g_doc.Database.TransactionManager;
            g_ed = g_doc.Editor;
            // The collection is later indexed by g_sPartListName in SwapParts, so that name must
            // already exist in the collection.
            g_oPartsLists = g_oDocument.Styles.PartsListSet;

            // Always returns true; failures come out as exceptions instead.
            return true;
        }

        /// <summary>
        /// Gets all pipe size in pipe part family
        /// </summary>
        /// <returns>List of all pipe part size</returns>
        public static List<string> GetPipeSizes()
        {
            // Stays null on an error path or when no family name has been chosen.
            List<string> sPipeSizes = null;

            try
            {
                // A null or empty family name returns null rather than an empty list.
                if (string.IsNullOrEmpty(g_sPipePartFamilyName))
                {
                    return null;
                }

                List<string> pipeSizes = new List<string>();

                // Uses the transaction manager captured by GetBaseObjects, so that method must
                // have run first or g_tm is null.
                using (Transaction tr = g_tm.StartTransaction())
                {
                    // Iterate the parts list collection
                    foreach (ObjectId partListId in g_oPartsLists)
                    {
                        // Gets the part list from the ObjectId
                        Autodesk.Civil.DatabaseServices.Styles.PartsList partsList =
                            (Autodesk.Civil.DatabaseServices.Styles.PartsList)tr
                            .GetObject(partListId, OpenMode.ForRead);

                        // Compare the selected part list name with the parts list.
                        if (partsList.Name == g_sPartListName)
                        {

                            // This is a part family ObjectIdCollection which contains all part family objects in a parts list.
                            // The pipeDomain is the type of part family should include
                            ObjectIdCollection partFamilyIds = partsList.GetPartFamilyIdsByDomain(DomainType.Pipe);

                            // Iterate the part family collection and test if the given pipe part family name is equal to the part family name. This is for finding all pipe part size
                            foreach (ObjectId partFamilyId in partFamilyIds)
                            {
                                Autodesk.Civil.DatabaseServices.Styles.PartFamily partFamily =
                                    (Autodesk.Civil.DatabaseServices.Styles.PartFamily)tr
                                    .GetObject(partFamilyId, OpenMode.ForRead);

                                // Sizes from every matching family in every same-named parts list
                                // are appended, so duplicates are possible.
                                if (partFamily.Name == g_sPipePartFamilyName)
                                {

                                    //adding all pipe size in the selected pipe partfamily to the list
                                    for (int i = 0; i < partFamily.PartSizeCount; i++)
                                    {
                                        // This opens the size through ObjectId.GetObject instead
                                        // of tr, which relies on the top transaction being open.
                                        Autodesk.Civil.DatabaseServices.Styles.PartSize partSize =
                                            (Autodesk.Civil.DatabaseServices.Styles.PartSize)partFamily[i]
                                            .GetObject(OpenMode.ForRead);
                                        pipeSizes.Add(partSize.Name);
                                    }
                                }
                            }
                        }
                    }

                    // Committing tranaction
                    tr.Commit();
                }

                // When the family exists but nothing matches, this is an empty list, unlike
                // GetStructureSizes, which returns null in that case.
                sPipeSizes = pipeSizes;
            }
            catch (Autodesk.Civil.CivilException ex)
            {
                // Each error is written to the command line and returns null, so callers treat
                // null as an error or as having no selection.
                g_ed.WriteMessage("Error: " + ex.Message);
                return null;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                g_ed.WriteMessage("Error: " + ex.Message);
                return null;
            }
            catch (System.Exception ex)
            {
                g_ed.WriteMessage("Error: " + ex.Message);
                return null;
            }

            return sPipeSizes;

        }

        /// <summary>
        /// Gets all structure size in structure part family
        /// </summary>
        /// <returns>List of all structure part size</returns>
        public static List<string> GetStructureSizes()
        {
            // Returns null when the family name is blank, on any error, or when no sizes were
            // found.
            List<string> sStructureSizes = null;

            try
            {
                if (string.IsNullOrEmpty(g_sStructurePartFamilyName))
                {
                    return sStructureSizes;
                }

                // Grows one slot per size; with two matching families, the second family's sizes
                // overwrite indices starting at 0, so earlier sizes are replaced rather than
                // appended.
                string[] structureSizes = null;
                List<string> structureSizesList = new List<string>();

                using (Transaction tr = g_tm.StartTransaction())
                {
                    // Iterate the parts list collection
                    foreach (ObjectId partListId in g_oPartsLists)
                    {
                        // Gets the part list from the ObjectId
                        Autodesk.Civil.DatabaseServices.Styles.PartsList partsList =
                            (Autodesk.Civil.DatabaseServices.Styles.PartsList)tr
                            .GetObject(partListId, OpenMode.ForRead);

                        // Compare the selected part list name with the parts list.
                        if (partsList.Name == g_sPartListName)
                        {

                            //This is a part family ObjectIdCollection which contains all part family objects in a parts list.
                            //The pipeDomain is the type of part family should include
                            ObjectIdCollection partFamilyIds = partsList.GetPartFamilyIdsByDomain(DomainType.Structure);

                            //Iterate the part family collection and test if the given structure part family name is equal to the part family name. This is for finding all structure part size
                            foreach (ObjectId partFamilyId in partFamilyIds)
                            {
                                Autodesk.Civil.DatabaseServices.Styles.PartFamily partFamily =
                                    (Autodesk.Civil.DatabaseServices.Styles.PartFamily)tr
                                    .GetObject(partFamilyId, OpenMode.ForRead);
                                if (partFamily.Name == g_sStructurePartFamilyName)
                                {
                                    for (int i = 0; i <= partFamily.PartSizeCount - 1; i++)
                                    {
                                        Autodesk.Civil.DatabaseServices.Styles.PartSize partSize =
                                            (Autodesk.Civil.DatabaseServices.Styles.PartSize)partFamily[i]
                                            .GetObject(OpenMode.ForRead);
                                        // Resizing to i + 1 keeps the array exactly as long as the
                                        // current family's size count.
                                        Array.Resize<string>(ref structureSizes, i + 1);
                                        structureSizes[i] = partSize.Name;
                                    }
                                }
                            }
                        }
                    }

                    tr.Commit();
                }

                // No matching sizes leaves the array null, so the result is null rather than an
                // empty list.
                if (structureSizes != null)
                    structureSizesList = structureSizes.ToList();
                else
                    structureSizesList = null;

                sStructureSizes = structureSizesList;
            }
            catch (System.Exception ex)
            {
                // The error is written to the command line, and the caller only gets null.
                g_ed.WriteMessage("Error: " + ex.Message);
                return null;
            }

            return sStructureSizes;
        }

        /// <summary>
        /// Gets all pipe part family in the parts list, this list belongs in a pope
        /// </summary>
        /// <returns>List of all pipe part family in a parts list</returns>
        public static List<string> GetListOfPipePartFamily()
        {
            // Null signals either that no parts list is selected, that no pipe families were
            // found, or that an error occurred.
            List<string> sPipePartFamily = null;
            List<string> pipePartFamilyList = new List<string>();

            try
            {
                // The parts list name must be set before families can be listed.
                if (string.IsNullOrEmpty(g_sPartListName))
                {
                    return sPipePartFamily;
                }

                using (Transaction tr = g_tm.StartTransaction())
                {
                    //Iterate the parts list collection
                    foreach (ObjectId partListId in g_oPartsLists)
                    {
                        // Gets the part list from the ObjectId
                        Autodesk.Civil.DatabaseServices.Styles.PartsList partsList =
                            (Autodesk.Civil.DatabaseServices.Styles.PartsList)tr.GetObject(partListId, OpenMode.ForRead);

                        // Compare the selected part list name with the parts list.
                        if (partsList.Name == g_sPartListName)
                        {

                            //This is a part family ObjectIdCollection which contains all part family objects in a parts list.
                            //The pipeDomain is the type of part family should include
                            ObjectIdCollection partFamilyIds = partsList.GetPartFamilyIdsByDomain(DomainType.Pipe);

                            // Collects the names of every pipe-domain family, so two lists sharing
                            // the name add their families together.
                            foreach (ObjectId partFamilyId in partFamilyIds)
                            {
                                Autodesk.Civil.DatabaseServices.Styles.PartFamily partFamily =
                                    (Autodesk.Civil.DatabaseServices.Styles.PartFamily)tr
                                    .GetObject(partFamilyId, OpenMode.ForRead);
                                pipePartFamilyList.Add(partFamily.Name);
                            }
                        }
                    }

                    tr.Commit();

                    // An empty result becomes null, so callers have to check for null rather than
                    // Count.
                    if (pipePartFamilyList.Count == 0)
                    {
                        sPipePartFamily = null;
                    }
                    else
                    {
                        sPipePartFamily = pipePartFamilyList;
                    }
                }
            }
            catch (System.Exception ex)
            {
                g_ed.WriteMessage("Error: " + ex.Message);
                return null;
            }
            return sPipePartFamily;
        }

        /// <summary>
        /// Gets all structure part family in the partlist, this list belongs in a pipe.
        /// </summary>
        /// <returns>List of all structure part family belongs in a partlist</returns>
        public static List<string> GetListOfStructurePartFamily()
        {
            // Same contract as GetListOfPipePartFamily, but for structure-domain families.
            List<string> sStructurePartFamily = null;
            List<string> structurePartFamilyList = new List<string>();

            try
            {
                if (string.IsNullOrEmpty(g_sPartListName))
                {
                    return sStructurePartFamily;
                }

                using (Transaction tr = g_tm.StartTransaction())
                {

                    // Every parts list is opened and compared by name; nothing stops at the first
                    // match.
                    foreach (ObjectId partListId in g_oPartsLists)
                    {
                        // Gets the part list from the ObjectId
                        Autodesk.Civil.DatabaseServices.Styles.PartsList partsList =
                            (Autodesk.Civil.DatabaseServices.Styles.PartsList)tr.GetObject(partListId, OpenMode.ForRead);

                        // Compare the selected part list name with the parts list.
                        if (partsList.Name == g_sPartListName)
                        {

                            //This is a part family ObjectIdCollection which contains all part family objects in a parts list.
                            //The pipeDomain is the type of part family should include
                            ObjectIdCollection partFamilyIds = partsList.GetPartFamilyIdsByDomain(DomainType.Structure);

                            // Only structure-domain families are returned, so pipe families never
                            // appear here.
                            foreach (ObjectId partFamilyId in partFamilyIds)
                            {
                                Autodesk.Civil.DatabaseServices.Styles.PartFamily partFamily =
                                    (Autodesk.Civil.DatabaseServices.Styles.PartFamily)tr.GetObject(partFamilyId, OpenMode.ForRead);
                                structurePartFamilyList.Add(partFamily.Name);
                            }
                        }
                    }

                    // Committing tranaction
                    tr.Commit();

                    // When no families are found the result is null, not an empty list.
                    if (structurePartFamilyList.Count == 0)
                    {
                        sStructurePartFamily = null;
                    }
                    else
                    {
                        sStructurePartFamily = structurePartFamilyList;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The error is written to the command line and reported to the caller as null.
                g_ed.WriteMessage("Error: " + ex.Message);
                return null;
            }
            return sStructurePartFamily;
        }
        #endregion METHODS
    }
}
