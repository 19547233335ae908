/*
 * Presents cascading choices for a part swap: the form loads sorted part list names, and each pick
 * refills the next combo boxes, from part list to pipe and structure part families and on to their
 * sizes. Each handler stores its selection in a static field on Commands before calling the
 * Commands method that returns the next list, so that order of steps is kept throughout. OK copies
 * all five current texts into those fields and closes with DialogResult.OK, while Cancel closes
 * with DialogResult.Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AECC.Interop.Pipe;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace BelvaFen
{
    public partial class SwapPartsForm : Form
    {
        /// <summary>
        /// Read on each use, so they follow the document that is active when the form opens.
        /// </summary>
        private static DocumentCollection docCol { get { return Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager; } }
        private static Document doc { get { return docCol.MdiActiveDocument; } }
        private static TransactionManager tm { get { return doc.Database.TransactionManager; } }
        
        public SwapPartsForm()
        {
            InitializeComponent();
        }

        public static List<string> GetPartList()
        {
            List<string> sList = new List<string>();
            // Names are read inside a transaction on the active document's database and committed
            // after the loop; with no part lists the result is an empty list.
            using (Transaction trans = tm.StartTransaction())
            {
                MyC3DUtilities myC3DUtilities = new MyC3DUtilities();
			    AeccPipeSettingsRoot settingsRoot = (AeccPipeSettingsRoot)myC3DUtilities.AeccPipeDoc.Settings;
			    AeccPartLists partList = settingsRoot.PartLists;
			    foreach (AeccPartList value in partList)
			    {
				    sList.Add(value.Name);
			    }
                trans.Commit();
            }
            sList.Sort();

            return sList;
        }


        //Event Handlers
        void SwapPartsForm_Load(object sender, EventArgs e)
        {
            // Binding a non-empty list selects its first item, which raises SelectedIndexChanged
            // and fills the dependent boxes; with four or more names the fourth (index 3) is then
            // selected, running the cascade again.
            cmbPartList.DataSource = GetPartList();
            if (cmbPartList.Items.Count > 3)
            {
                cmbPartList.SelectedIndex = 3;
            }
        }
        
        void cmbPartList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stored before the family lookups below are called.
            Commands.g_sPartListName = cmbPartList.Text;

            List<string> sList;
            
            sList = Commands.GetListOfPipePartFamily();
            // A null list leaves the pipe family box and its dependants unchanged.
            if (sList != null)
            {
                sList.Sort();
                
				// The binding is removed first because Items cannot be cleared while a DataSource
				// is set.
				cmbPipePartFamily.DataSource = null;
				cmbPipePartFamily.Items.Clear();
				cmbPipePartFamily.DataSource = sList;
                
                if (sList.Count > 0)
                {
                    cmbPipePartFamily.SelectedIndex = 0;    // default to first
                }
            }

            sList = Commands.GetListOfStructurePartFamily();
            if (sList != null)
            {
                sList.Sort();

				cmbStructurePartFamily.DataSource = null;
				cmbStructurePartFamily.Items.Clear();
				cmbStructurePartFamily.DataSource = sList;

                if (sList.Count > 0)
                {
                    cmbStructurePartFamily.SelectedIndex = 0;    // default to first
                }
            }
        }

        void cmbPipePartFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, so the stored name can be null here.
            Commands.g_sPipePartFamilyName = (string) cmbPipePartFamily.SelectedItem;
            List<string> sList = Commands.GetPipeSizes();
            if (sList != null)
            {
                sList.Sort();

				cmbPipe.DataSource = null;
				cmbPipe.Items.Clear();
				cmbPipe.DataSource = sList;

                if (sList.Count > 0)
                {
                    cmbPipe.SelectedIndex = 0;  // default to first
                }
            }
        }

        void cmbStructurePartFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            Commands.g_sStructurePartFamilyName = (string)cmbStructurePartFamily.SelectedItem;

            List<string> sList = Commands.GetStructureSizes();
            if (sList != null)
            {
                sList.Sort();
                
				cmbStructure.DataSource = null;
				cmbStructure.Items.Clear();
				cmbStructure.DataSource = sList;

                if (sList.Count > 0)
                {
                    cmbStructure.SelectedIndex = 0;  // default to first
                }
            }
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            // Every box is read again, so the stored values are what the boxes show at
            // confirmation, including any text typed into them.
            Commands.g_sPipePartFamilyName = cmbPipePartFamily.Text;
            Commands.g_sPipeName = cmbPipe.Text;
            Commands.g_sStructurePartFamilyName = cmbStructurePartFamily.Text;
            Commands.g_sStructureName = cmbStructure.Text;
			Commands.g_sPartListName = cmbPartList.Text;

            DialogResult = DialogResult.OK;
            Close();
        }
        void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
