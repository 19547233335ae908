/*
 * Tests the SWAPPARTS command and its Swap Parts dialog against the example host's sample drawing.
 * Each test opens a fresh drawing, records the part descriptions first and compares them
 * afterwards, so each assertion covers only what changed. SwapParts feeds the selection line
 * through standard input, runs the command by name, and answers the modal dialog from a WinForms
 * Idle handler. The tests also set and read the plug-in's static fields directly. Console
 * redirection, the static document manager and those static fields are process-wide, so parallel
 * test runs are turned off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using BelvaFen;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The jobs of the plug-in, on the example host's drawing: SWAPPARTS run as the host runs it, the
    /// Swap Parts dialog answered through its controls.
    /// </summary>
    public class SwapPartsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own newly opened
        /// drawing, which becomes the active one.
        /// </summary>
        readonly Dictionary<string, ObjectId> entities = Program.OpenSampleDrawing();
        readonly List<string> before;
        readonly TextWriter stdout = Console.Out;
        readonly StringWriter output = new StringWriter();
        EventHandler idle;
        Exception failure;
        int shown;

        public SwapPartsTests()
        {
            // Changed compares against this snapshot, so an unchanged part never shows up in an
            // assertion.
            before = Program.DescribeParts(entities);
            // Catches what the editor and plug-in write, such as the selection prompt or a refused
            // swap's message, for tests to search.
            Console.SetOut(output);
        }

        public void Dispose()
        {
            // Unhooks the last handler so it can't answer a dialog in a later test. Closing the
            // drawing means later transactions on its database throw.
            Application.Idle -= idle;
            Console.SetOut(stdout);
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.CloseAndDiscard();
        }

        /// <summary>
        /// Types the selection line, answers the dialog with act each time it shows, and runs SWAPPARTS.
        /// </summary>
        void SwapParts(string typed, Action<Form> act)
        {
            // The editor reads the selection from Console.In; an empty string makes ReadLine
            // return null, which the editor reports as Cancel.
            Console.SetIn(new StringReader(typed));
            Form answered = null;
            // Removes any handler from an earlier call in the same test, so only one stays hooked.
            Application.Idle -= idle;
            // Idle fires over and over while the modal dialog's loop waits, so the handler looks
            // for a visible form it hasn't answered yet and acts once per form shown.
            idle = (sender, e) =>
            {
                Form form = Application.OpenForms.OfType<SwapPartsForm>().FirstOrDefault(f => f.Visible);
                if (form == null || form == answered)
                    return;
                answered = form;
                shown++;
                // A throw would otherwise be lost inside the message loop. The form is closed so
                // ShowDialog returns, and the failure is rethrown once the command ends.
                try { act(form); }
                catch (Exception ex) { failure = ex; form.Close(); }
            };
            Application.Idle += idle;
            Assert.True(Program.RunCommand("SWAPPARTS"));
            if (failure != null)
                throw failure;
        }

        /// <summary>
        /// Searches nested controls too; Single fails the test unless exactly one control has that
        /// name.
        /// </summary>
        static ComboBox Combo(Form form, string name) => (ComboBox)form.Controls.Find(name, true).Single();

        static string[] Items(Form form, string name) => Combo(form, name).Items.Cast<string>().ToArray();

        static void Choose(Form form, string name, string item) { Combo(form, name).SelectedItem = item; }

        static void Click(Form form, string name) { ((Button)form.Controls.Find(name, true).Single()).PerformClick(); }

        static void ChooseStandard(Form form)
        {
            Choose(form, "cmbPartList", "Standard");
            Choose(form, "cmbPipePartFamily", "PVC Pipe");
            Choose(form, "cmbPipe", "6 inch");
            Choose(form, "cmbStructurePartFamily", "Rectangular Inlet");
            Choose(form, "cmbStructure", "2x2 ft");
        }

        List<string> Changed() => Program.DescribeParts(entities).Except(before).ToList();

        [Fact]
        public void SwapParts_GivesTheSelectedPipesAndStructuresTheChosenFamilyAndSize()
        {
            SwapParts("P1 P2 S1\n", form => { ChooseStandard(form); Click(form, "btnOk"); });

            Assert.Equal(new[] { "P1: PVC Pipe, 6 inch", "P2: PVC Pipe, 6 inch", "S1: Rectangular Inlet, 2x2 ft" }, Changed());
        }

        [Fact]
        public void SwapParts_TakesAndClearsThePickfirstSet_SwapsTheModelPartOfAProfileViewPart_LeavesOtherEntities()
        {
            Editor editor = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            // PV1 is the profile-view part of P3, and L1 is a plain entity with no part.
            editor.SetImpliedSelection(new[] { entities["PV1"], entities["L1"] });

            // No line is typed, so the swap can only go ahead through the pickfirst set.
            SwapParts("", form => { ChooseStandard(form); Click(form, "btnOk"); });

            Assert.Equal(new[] { "P3: PVC Pipe, 6 inch" }, Changed());
            Assert.DoesNotContain("Select", output.ToString());
            // An empty pickfirst set gives Error, so this shows the command cleared it.
            Assert.Equal(PromptStatus.Error, editor.SelectImplied().Status);
        }

        [Fact]
        public void SwapParts_WithNoSelection_ShowsNoDialogAndChangesNothing()
        {
            // X9 names no entity, so GetSelection returns Error. In the next call, end of input
            // returns Cancel.
            SwapParts("X9\n", form => Click(form, "btnOk"));
            SwapParts("", form => Click(form, "btnOk"));

            Assert.Equal(0, shown);
            Assert.Empty(Changed());
        }

        [Fact]
        public void SwapParts_WhenTheHostRefusesASwap_WritesItsMessageAndUndoesEverySwapOfTheSelection()
        {
            SwapParts("P1 S1\n", form =>
            {
                ChooseStandard(form);
                // Sets a pipe family as the structure family, so the host's domain check throws
                // for S1. P1 still ends unchanged, so its swap is undone as well.
                Combo(form, "cmbStructurePartFamily").Text = "PVC Pipe";
                Combo(form, "cmbStructure").Text = "6 inch";
                Click(form, "btnOk");
            });

            Assert.Contains("The part family PVC Pipe is of another domain", output.ToString());
            Assert.Empty(Changed());
        }

        [Fact]
        public void Dialog_ListsThePartsListsSorted_FamiliesAndSizesFollowTheChoice_OkHandsThemOn()
        {
            SwapParts("P1\n", form =>
            {
                // Names are sorted by ordinal order, so "10 inch" comes before "8 inch".
                // Standard's pipe sizes, added as 15, 12 and 18, list as 12, 15 and 18.
                Assert.Equal(new[] { "Sanitary", "Standard" }, Items(form, "cmbPartList"));
                Assert.Equal("Sanitary", Combo(form, "cmbPartList").Text);
                Assert.Equal(new[] { "Ductile Iron Pipe" }, Items(form, "cmbPipePartFamily"));
                Assert.Equal(new[] { "10 inch", "8 inch" }, Items(form, "cmbPipe"));

                Choose(form, "cmbPartList", "Standard");
                Assert.Equal(new[] { "Concrete Pipe", "PVC Pipe" }, Items(form, "cmbPipePartFamily"));
                Assert.Equal(new[] { "12 inch", "15 inch", "18 inch" }, Items(form, "cmbPipe"));
                // A new family selects its first sorted size.
                Assert.Equal("12 inch", Combo(form, "cmbPipe").Text);
                Assert.Equal(new[] { "Concentric Manhole", "Rectangular Inlet" }, Items(form, "cmbStructurePartFamily"));
                Assert.Equal(new[] { "48 inch", "60 inch" }, Items(form, "cmbStructure"));
                Choose(form, "cmbStructurePartFamily", "Rectangular Inlet");
                Assert.Equal(new[] { "2x2 ft", "2x3 ft" }, Items(form, "cmbStructure"));
                Click(form, "btnOk");
            });

            // After OK the choices sit in the plug-in's static fields; the pipe family and size
            // remain at their defaults.
            Assert.Equal(new[] { "Standard", "Concrete Pipe", "12 inch", "Rectangular Inlet", "2x2 ft" }, new[] {
                Commands.g_sPartListName, Commands.g_sPipePartFamilyName, Commands.g_sPipeName,
                Commands.g_sStructurePartFamilyName, Commands.g_sStructureName });
            Assert.Equal(new[] { "P1: Concrete Pipe, 12 inch" }, Changed());
        }

        [Fact]
        public void Dialog_ChoosesTheFourthOfMoreThanThreePartsLists_CancelHandsNothingOn()
        {
            // With Alpha and Beta added, the sorted lists are Alpha, Beta, Sanitary and Standard,
            // so Standard is fourth.
            CivilApplication.ActiveDocument.Styles.PartsListSet.Add("Beta");
            CivilApplication.ActiveDocument.Styles.PartsListSet.Add("Alpha");
            // These values are set before the dialog opens, so after Cancel the static field still
            // holds 18 inch.
            Commands.g_sPipeName = "18 inch";
            Commands.g_sStructureName = "48 inch";

            SwapParts("P1 S1\n", form =>
            {
                Assert.Equal("Standard", Combo(form, "cmbPartList").Text);
                Assert.Equal(new[] { "Concrete Pipe", "PVC Pipe" }, Items(form, "cmbPipePartFamily"));
                Click(form, "btnCancel");
            });

            Assert.Equal("18 inch", Commands.g_sPipeName);
            Assert.Empty(Changed());
        }

        [Fact]
        public void PartFamilies_AreThoseOfTheNamedPartsListInTheirOwnDomain_NullWithoutNameOrWhenNoneIsFound()
        {
            // Runs GetBaseObjects on a new instance before the static lookups below.
            new Commands().GetBaseObjects();

            Commands.g_sPartListName = "Standard";
            Assert.Equal(new[] { "Concrete Pipe", "PVC Pipe" }, Commands.GetListOfPipePartFamily());
            Assert.Equal(new[] { "Concentric Manhole", "Rectangular Inlet" }, Commands.GetListOfStructurePartFamily());
            Commands.g_sPartListName = "Nowhere";
            Assert.Null(Commands.GetListOfPipePartFamily());
            Assert.Null(Commands.GetListOfStructurePartFamily());
            Commands.g_sPartListName = null;
            Assert.Null(Commands.GetListOfPipePartFamily());
            Assert.Null(Commands.GetListOfStructurePartFamily());
        }

        [Fact]
        public void Sizes_AreThoseOfTheNamedFamily_NullWithoutName_AnUnknownFamilyGivesNoPipeSizesAndNullStructureSizes()
        {
            new Commands().GetBaseObjects();
            Commands.g_sPartListName = "Standard";

            Commands.g_sPipePartFamilyName = "Concrete Pipe";
            Commands.g_sStructurePartFamilyName = "Concentric Manhole";
            // Unlike the dialog's lists, these come back in the order the families were added: 15,
            // 12, 18.
            Assert.Equal(new[] { "15 inch", "12 inch", "18 inch" }, Commands.GetPipeSizes());
            Assert.Equal(new[] { "60 inch", "48 inch" }, Commands.GetStructureSizes());
            Commands.g_sPipePartFamilyName = "Concentric Manhole";
            Commands.g_sStructurePartFamilyName = "Concrete Pipe";
            // A structure family named as a pipe family gives an empty list; the reverse gives
            // null.
            Assert.Empty(Commands.GetPipeSizes());
            Assert.Null(Commands.GetStructureSizes());
            Commands.g_sPipePartFamilyName = Commands.g_sStructurePartFamilyName = null;
            Assert.Null(Commands.GetPipeSizes());
            Assert.Null(Commands.GetStructureSizes());
        }

        [Fact]
        public void GetPartList_NamesEveryPartsListOfTheActiveDrawing_Sorted_AlsoAfterTheFirstDrawingIsClosed()
        {
            Assert.Equal(new[] { "Sanitary", "Standard" }, SwapPartsForm.GetPartList());

            Autodesk.AutoCAD.ApplicationServices.Document first = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            // The first drawing is closed after the second becomes active. Reading through the
            // closed drawing would throw, so the names must come from the active drawing: Roads,
            // then Storm.
            Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Add();
            first.CloseAndDiscard();
            CivilApplication.ActiveDocument.Styles.PartsListSet.Add("Storm");
            CivilApplication.ActiveDocument.Styles.PartsListSet.Add("Roads");
            Assert.Equal(new[] { "Roads", "Storm" }, SwapPartsForm.GetPartList());
        }
    }
}
