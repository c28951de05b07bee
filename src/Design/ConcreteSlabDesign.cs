/*
 * Exposes the CSI API call DesignConcreteSlab.GetFlexureAndShear as a Grasshopper component with
 * one Run input and twenty outputs. The component's mode is stored as an integer value and decides
 * the parameter layout. UpdateParameters clears and rebuilds every input and output for that mode,
 * and it runs on registration, on file read and when the context menu changes the mode. When Run
 * is true, SolveInstance sets conversion factors and fetches the flexure and shear arrays from
 * SapModel. It turns the global coordinates into points and writes each array to the output at the
 * index UpdateParameters gave it.
 */
using CSiAPIv1;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.DocObjects;
using Rhino.FileIO;
using Rhino.PlugIns;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using static Kudu.Utilities;
using GH_IO.Serialization;

namespace Kudu.Design
{
    /// <summary>
    /// Also implements IGH_VariableParameterComponent, but the layout comes only from the mode, and
    /// users cannot add or remove parameters on the canvas.
    /// </summary>
    public class ConcreteSlabDesign : GH_Component, IGH_VariableParameterComponent
    {
        /// <summary>
        /// Each member selects one parameter layout and one API call. There is one member, so the
        /// switches below each have a single case.
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// C# and C++: DesignConcreteSlab.GetFlexureAndShear
            /// </summary>
            DisplayFlexuralDesign
        }

        /// <summary>
        /// The constructor passes the display name, nickname, description, category and subcategory
        /// to GH_Component, then calls the shared unit helper once.
        /// </summary>
        public ConcreteSlabDesign() : base("Concrete Slab Design*", "CncrtSlbDsgn*", "CSiAPIv1.SapModel.DesignConcreteSlab.", "Kudu", "=Design")
        {
            GetRhinoDocUnitSystemName();
        }

        /// <summary>
        /// Places the component in the fifth exposure group of its subcategory panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // The resource bitmap has its default transparent color made transparent each time
                // the icon is requested.
                var bitmap = Properties.Resources.DefineSlabSections;
                bitmap.MakeTransparent();
                return bitmap;
            }
        }

        public override Guid ComponentGuid => new Guid("81bc7578-5ba2-4442-acae-8fbd960953a2");

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // UpdateParameters clears and registers both sides, so this call already builds the
            // outputs as well; pManager is not used.
            UpdateParameters(GetMode());
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // This call rebuilds the same layout again, replacing the parameters made during input
            // registration.
            UpdateParameters(GetMode());
        }

        /// <summary>
        /// Params.Clear discards all existing wires and parameters before the layout is rebuilt.
        /// The indices registered here must match the DA indices used in SolveInstance. For
        /// example, output 18 must be the point parameter because it receives the point list.
        /// </summary>
        private void UpdateParameters(Mode mode)
        {
            switch (mode)
            {
                case Mode.DisplayFlexuralDesign:
                    {
                        Params.Clear();
                        Params.RegisterInputParam(Run(), 0);
                        Params.RegisterOutputParam(Ret(), 0);
                        Params.RegisterOutputParam(StoryName(), 1);
                        Params.RegisterOutputParam(DesignStripName(), 2);
                        Params.RegisterOutputParam(Station(), 3);
                        Params.RegisterOutputParam(ConcWidth(), 4);
                        Params.RegisterOutputParam(FTopCombo(), 5);
                        Params.RegisterOutputParam(FTopMoment(), 6);
                        Params.RegisterOutputParam(FTopArea(), 7);
                        Params.RegisterOutputParam(FTopAMin(), 8);
                        Params.RegisterOutputParam(FBotCombo(), 9);
                        Params.RegisterOutputParam(FBotMoment(), 10);
                        Params.RegisterOutputParam(FBotArea(), 11);
                        Params.RegisterOutputParam(FBotAMin(), 12);
                        Params.RegisterOutputParam(AxialForce(), 13);
                        Params.RegisterOutputParam(VCombo(), 14);
                        Params.RegisterOutputParam(VForce(), 15);
                        Params.RegisterOutputParam(VArea(), 16);
                        Params.RegisterOutputParam(Status(), 17);
                        Params.RegisterOutputParam(GlobalXY(), 18);
                        Params.RegisterOutputParam(Layer(), 19);
                        break;
                    }
            }
            // Notifies Grasshopper that the parameter set changed, so the component layout is
            // refreshed after the rebuild.
            Params.OnParametersChanged();
        }

        /// <summary>
        /// Returning false on both sides stops users from inserting parameters through the zoomable
        /// interface.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        /// <summary>
        /// Inserting is never allowed, so Grasshopper has no reason to ask for a new parameter
        /// here; null is returned.
        /// </summary>
        public IGH_Param CreateParameter(GH_ParameterSide side, int index)
        {
            return null;
        }

        /// <summary>
        /// Builds the layout for the stored mode before the saved parameters are read onto it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            // DisplayFlexuralDesign is passed as the fallback mode for files with no stored value.
            UpdateParameters((Mode)Utilities.StoredMode(reader, (int)Mode.DisplayFlexuralDesign));
            return base.Read(reader);
        }

        /// <summary>
        /// Allows removal whenever Grasshopper asks to destroy a parameter.
        /// </summary>
        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return true;
        }

        public void VariableParameterMaintenance() { }

        /// <summary>
        /// Adds one menu entry per Mode value. The entry matching the current mode is checked, and
        /// all entries share the Menu_ChangeMode handler.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            var mode = GetMode();
            foreach (var item in GetEnumValues<Mode>())
            {
                var menuItem = Menu_AppendItem(menu, GetModeName(item), Menu_ChangeMode, true, mode == item);
                // GetModeDescription returns null for modes it does not list, so an empty tooltip
                // is used instead.
                menuItem.ToolTipText = GetModeDescription(item) ?? "";
                // The handler reads the Mode back from Tag to know which entry was clicked.
                menuItem.Tag = item;
            }
        }

        private void Menu_ChangeMode(object sender, EventArgs e)
        {
            var currentMode = GetMode();
            var newMode = (Mode)((ToolStripMenuItem)sender).Tag;
            // Clicking the already-checked entry does nothing: no undo record, no rebuild, no
            // recompute.
            if (currentMode != newMode)
            {
                // The undo event is recorded before the layout and stored mode change, so undo can
                // restore the previous state.
                RecordUndoEvent("Change mode");
                // The layout is rebuilt before the new mode is stored, then ExpireSolution(true)
                // recomputes with the new outputs.
                UpdateParameters(newMode);
                SetMode(newMode);
                ExpireSolution(true);
            }
        }

        private Mode GetMode()
        {
            // Reads the stored integer under the key "Mode" and casts it back to Mode. It falls
            // back to DisplayFlexuralDesign when no value is stored.
            return (Mode)GetValue(nameof(Mode), (int)Mode.DisplayFlexuralDesign);
        }

        /// <summary>
        /// Returns the menu text and the component message for a mode, or null for a mode not
        /// listed in the switch.
        /// </summary>
        private static string GetModeName(Mode mode)
        {
            switch (mode)
            {
                case Mode.DisplayFlexuralDesign: return "Display Flexural Design";
            }
            return null;
        }

        private static string GetModeDescription(Mode mode)
        {
            switch (mode)
            {
                case Mode.DisplayFlexuralDesign: return "CSiAPIv1.SapModel.DesignConcreteSlab.GetFlexureAndShear()";
            }
            return null;
        }

        private void SetMode(Mode mode)
        {
            // Stores the mode as an integer under the same "Mode" key that GetMode reads.
            SetValue(nameof(Mode), (int)mode);
        }

        /// <summary>
        /// Shows the current mode name under the component. It also clears runtime messages on the
        /// component and on every input, so messages from before the change are not shown.
        /// </summary>
        protected override void ValuesChanged()
        {
            this.Message = GetModeName(GetMode());
            ClearRuntimeMessages();
            foreach (var item in Params.Input) item.ClearRuntimeMessages();
        }

        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            // Registers this component as the active object before conversion factors are set for
            // the solve.
            SetGH_ActiveObject(this);
            if (!SetConversionFactors()) return;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            var run = false;
            // Nothing is output when the Run value cannot be read. Run defaults to false, so the
            // model is only queried after the user sets it to true.
            if (!DA.GetData(0, ref run)) return;
            if (!run)
            {
                return;
            }
            // Conversion factors are set again here, and the solve stops before any API call if
            // that fails.
            if (!SetConversionFactors()) return;

            // Every array starts empty, so any array the API leaves unfilled produces an empty
            // output list rather than a null.
            int ret = 0;
            string[] StoryName = { }, ConcName = { };
            double[] Station = { };
            double[] ConcWidth = { };
            string[] FTopCombo = { };
            double[] FTopMoment = { };
            double[] FTopArea = { };
            double[] FTopAMin = { };
            string[] FBotCombo = { };
            double[] FBotMoment = { };
            double[] FBotArea = { };
            double[] FBotAMin = { };
            double[] AxialForce = { };
            string[] VCombo = { };
            double[] VForce = { };
            double[] VArea = { };
            string[] Status = { };
            double[] GlobalY = { };
            double[] GlobalZ = { };
            string[] GUID = { };

            switch (GetMode())
            {
                case Mode.DisplayFlexuralDesign:
                    {
                        // The API fills all twenty arrays by reference and returns a status code
                        // in ret.
                        ret = SapModel.DesignConcreteSlab.GetFlexureAndShear(ref StoryName, ref ConcName, ref Station, ref ConcWidth, ref FTopCombo, ref FTopMoment, ref FTopArea, ref FTopAMin, ref FBotCombo, ref FBotMoment, ref FBotArea, ref FBotAMin, ref AxialForce, ref VCombo, ref VForce, ref VArea, ref Status, ref GlobalY, ref GlobalZ, ref GUID);

                        // Only the two global coordinate arrays are converted from the model's
                        // default units; the other numeric arrays are output as returned.
                        ConvertFromDefaultUnits(ref GlobalY, Utilities.Unit.AbsoluteDistance);
                        ConvertFromDefaultUnits(ref GlobalZ, Utilities.Unit.AbsoluteDistance);

                        var points = new List<Rhino.Geometry.Point3d>();
                        // One point is built per GlobalY entry, using GlobalY as X, GlobalZ as Y
                        // and zero elevation. The loop relies on GlobalZ having at least as many
                        // entries as GlobalY. For example, three stations give three points
                        // (GlobalY[i], GlobalZ[i], 0).
                        for (int i = 0; i < GlobalY.Count(); i++)
                        {
                            // https://docs.csiamerica.com/help-files/etabs/automation/coordinate-system.htm
                            points.Add(new Rhino.Geometry.Point3d(GlobalY[i], GlobalZ[i], 0));
                        }

                        // Outputs are written in registration order. The API's ConcName array goes
                        // to output 2, named DesignStripName, and its GUID array goes to output
                        // 19, named Layer.
                        DA.SetData(0, ret);
                        DA.SetDataList(1, StoryName.ToList());
                        DA.SetDataList(2, ConcName.ToList());
                        DA.SetDataList(3, Station.ToList());
                        DA.SetDataList(4, ConcWidth.ToList());
                        DA.SetDataList(5, FTopCombo.ToList());
                        DA.SetDataList(6, FTopMoment.ToList());
                        DA.SetDataList(7, FTopArea.ToList());
                        DA.SetDataList(8, FTopAMin.ToList());
                        DA.SetDataList(9, FBotCombo.ToList());
                        DA.SetDataList(10, FBotMoment.ToList());
                        DA.SetDataList(11, FBotArea.ToList());
                        DA.SetDataList(12, FBotAMin.ToList());
                        DA.SetDataList(13, AxialForce.ToList());
                        DA.SetDataList(14, VCombo.ToList());
                        DA.SetDataList(15, VForce.ToList());
                        DA.SetDataList(16, VArea.ToList());
                        DA.SetDataList(17, Status.ToList());
                        DA.SetDataList(18, points);
                        DA.SetDataList(19, GUID.ToList());
                        
                    }
                    break;
            }
            // CheckRet runs only after every output, including Ret, has been written, so the data
            // is already set when the check is made.
            if (!CheckRet(ret)) return;
        }

        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }

        #region inputs

        /// <summary>
        /// Input 0 is a required Boolean whose persistent value is false, so a freshly placed
        /// component never calls the API until toggled.
        /// </summary>
        internal static IGH_Param Run() // 00
        {
            var param = new Param_Boolean()
            {
                Name = "Run?",
                NickName = "R?",
                Description = "Run?",
                Access = GH_ParamAccess.item,
                Optional = false
            };
            param.SetPersistentData(false);
            return param;
        }
        #endregion
        #region outputs

        /// <summary>
        /// Output 0 carries the integer status code returned by GetFlexureAndShear.
        /// </summary>
        internal static IGH_Param Ret()
        {
            return new Param_Integer()
            {
                Name = "Ret",
                NickName = "R",
                Description = "Ret",
                Access = GH_ParamAccess.item
            };
        }

        internal static IGH_Param StoryName()
        {
            return new Param_String()
            {
                Name = "StoryName",
                NickName = "SN",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }
        /// <summary>
        /// Output 2 receives the ConcName array from the API call.
        /// </summary>
        internal static IGH_Param DesignStripName()
        {
            return new Param_String()
            {
                Name = "DesignStripName",
                NickName = "DSN",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }
        
        /// <summary>
        /// Output 3 receives the Station array as numbers.
        /// </summary>
        internal static IGH_Param Station()
        {
            return new Param_Number()
            {
                Name = "Station",
                NickName = "S",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        internal static IGH_Param ConcWidth()
        {
            return new Param_Number()
            {
                Name = "ConcWidth",
                NickName = "CW",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        /// <summary>
        /// Output 5 receives the FTopCombo strings from the API call.
        /// </summary>
        internal static IGH_Param FTopCombo()
        {
            return new Param_String()
            {
                Name = "FTopCombo",
                NickName = "FTC",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        internal static IGH_Param FTopMoment()
        {
            return new Param_Number()
            {
                Name = "FTopMoment",
                NickName = "FTM",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        internal static IGH_Param FTopArea()
        {
            return new Param_Number()
            {
                Name = "FTopArea",
                NickName = "FTA",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        internal static IGH_Param FTopAMin()
        {
            return new Param_Number()
            {
                Name = "FTopAMin",
                NickName = "FTAM",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        internal static IGH_Param FBotCombo()
        {
            return new Param_String()
            {
                Name = "FBotCombo",
                NickName = "FBC",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        internal static IGH_Param FBotMoment()
        {
            return new Param_Number()
            {
                Name = "FBotMoment",
                NickName = "FBM",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        internal static IGH_Param FBotArea()
        {
            return new Param_Number()
            {
                Name = "FBotArea",
                NickName = "FBA",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        internal static IGH_Param FBotAMin()
        {
            return new Param_Number()
            {
                Name = "FBotAMin",
                NickName = "FBAM",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        /// <summary>
        /// Output 13 receives the AxialForce array as numbers.
        /// </summary>
        internal static IGH_Param AxialForce()
        {
            return new Param_Number()
            {
                Name = "AxialForce",
                NickName = "AF",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        internal static IGH_Param VCombo()
        {
            return new Param_String()
            {
                Name = "VCombo",
                NickName = "VC",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        internal static IGH_Param VForce()
        {
            return new Param_Number()
            {
                Name = "VForce",
                NickName = "VF",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        internal static IGH_Param VArea()
        {
            return new Param_Number()
            {
                Name = "VArea",
                NickName = "VA",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        /// <summary>
        /// Output 17 receives the Status strings. Its nickname "S" is the same as that of the
        /// Station output.
        /// </summary>
        internal static IGH_Param Status()
        {
            return new Param_String()
            {
                Name = "Status",
                NickName = "S",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }
        /// <summary>
        /// Output 18 receives the point list built in SolveInstance from the converted global
        /// coordinates, not a raw API array.
        /// </summary>
        internal static IGH_Param GlobalXY()
        {
            return new Param_Point()
            {
                Name = "GlobalXY",
                NickName = "GXY",
                Description = "",
                Access = GH_ParamAccess.item
            };
        }

        /// <summary>
        /// Output 19 receives the API's GUID string array, unconverted.
        /// </summary>
        internal static IGH_Param Layer()
        {
            return new Param_String()
            {
                Name = "Layer",
                NickName = "L",
                Description = "",
                Access = GH_ParamAccess.item,
            };
        }



        #endregion
    }
}
