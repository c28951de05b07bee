/*
 * Defines a deck area property in the attached model through CSiAPIv1, in one of three modes:
 * filled, unfilled or solid slab. The mode is kept as an integer value named "Mode" and defaults
 * to 0, which is Filled. Picking a mode from the context menu records an undo, rebuilds the
 * parameter list through UpdateParameters and solves again. All three layouts share inputs 0–7,
 * and SolveInstance reads the mode-specific inputs by position from index 8 on. The layout in
 * UpdateParameters and the indices in SolveInstance must therefore change together. Read rebuilds
 * the layout for the stored mode before saved parameter data is loaded onto it.
 */
namespace Kudu.Define
{
	using System;
	using System.Drawing;
	using System.Collections.Generic;
	using System.Linq;

	using Grasshopper.Kernel;
	using Grasshopper.Kernel.Parameters;

	using Rhino.Geometry;

	using CSiAPIv1;
	using GH_IO.Serialization;

	/// <summary>
	/// Implements the variable-parameter interface so the parameter list can be swapped when the
	/// mode changes, while the CanInsert and CanRemove methods below keep users from editing that
	/// list by hand.
	/// </summary>
	public class Move : GH_Component, IGH_VariableParameterComponent
	{

		/// <summary>
		/// The mode is stored as its integer value, so these members must keep their order: 0
		/// (Filled) is the default that GetMode returns when nothing is stored, and existing files
		/// hold these numbers.
		/// </summary>
		public enum Mode
		{
			Filled,
			Unfilled,
			SolidSlab
		}

		//Custom UI methods - http://www.grasshopper3d.com/forum/topics/custom-ui-elements?commentId=2985220%3AComment%3A1027456&xg_source=activity&groupUrl=grasshopper3d&id=2985220%3ATopic%3A1027005&page=2#comments
		public static IEnumerable<T> GetEnumValues<T>()
		{
			// Enum.GetValues yields the members in ascending value order, so the context menu
			// lists Filled, Unfilled, then Solid Slab.
			return Enum.GetValues(typeof(T)).Cast<T>();
		}
		private static string GetModeName(Mode mode)
		{
			switch (mode)
			{
				case Mode.Filled:
					return "Filled";
				case Mode.Unfilled:
					return "Unfilled";
				case Mode.SolidSlab:
					return "Solid Slab";
				// A mode outside the enum gives null, which leaves the component Message empty.
				default:
					return null;
			}
		}
		private static string GetModeDescription(Mode mode)
		{
			switch (mode)
			{
				case Mode.Filled:
					return "CSiAPIv1.SapModel.PropArea.SetDeckFilled(). Initializes a filled deck property.";
				case Mode.Unfilled:
					return "CSiAPIv1.SapModel.PropArea.SetDeckUnfilled(). Initializes an unfilled deck property.";
				case Mode.SolidSlab:
					return "CSiAPIv1.SapModel.PropArea.SetDeckSolidSlab(). Initializes a solid-slab deck property.";
				// Null here becomes an empty tooltip through the ?? in
				// AppendAdditionalComponentMenuItems.
				default:
					return null;
			}
		}
		protected override void AppendAdditionalComponentMenuItems(System.Windows.Forms.ToolStripDropDown menu)
		{
			Mode existingMode = GetMode();
			foreach (Mode mode in GetEnumValues<Mode>())
			{
				// The last argument checks the item that matches the stored mode, and the Tag set
				// below carries the mode to Menu_changeMode.
				var item = Menu_AppendItem(menu, GetModeName(mode), new EventHandler(Menu_changeMode), true, existingMode == mode);
				item.ToolTipText = GetModeDescription(mode) ?? "";
				item.Tag = mode;
			}
		}
		private void SetMode(Mode mode)
		{
			// Writes the mode into the component's value table, which is saved with the document
			// and read back by GetMode.
			SetValue("Mode", (int)mode);
		}
		protected override void ValuesChanged()
		{
			// The canvas label shows the current mode's display name, for example "Solid Slab" for
			// mode 2.
			this.Message = GetModeName(GetMode());

			// Clears messages on the component and on every input, so warnings raised under the
			// previous layout do not outlive it.
			ClearRuntimeMessages();
			foreach (var input in Params.Input)
				input.ClearRuntimeMessages();
		}
		private void Menu_changeMode(object sender, System.EventArgs e)
		{
			Mode existingMode = GetMode();
			Mode newMode = (Mode)((System.Windows.Forms.ToolStripMenuItem)sender).Tag;
			// Choosing the mode that is already active does nothing, which avoids an empty undo
			// step and a needless rebuild.
			if (existingMode != newMode)
			{
				// The undo event is recorded before anything changes, so undo restores the earlier
				// mode and its parameters.
				RecordUndoEvent("Change mode");
				// Rebuilding clears all parameters, so wires on the old inputs are dropped, and
				// the new mode's inputs start unconnected.
				UpdateParameters(newMode);
				SetMode(newMode);
				// Passing true asks for a new solution at once, so SolveInstance runs with the new
				// layout.
				ExpireSolution(true);
			}
		}

		public Move()
			: base("Define Deck Sections*", "DfnDckSctns*",
			  "CSiAPIv1.SapModel.PropArea.SetDeck(). Initializes a deck property.",
			  "Kudu", "%Define")
		{
			Utilities.GetRhinoDocUnitSystemName();
		}

		public override GH_Exposure Exposure
		{
			get
			{
				// Places the component in the second group of its panel on the Grasshopper tab.
				return GH_Exposure.secondary;
			}
		}
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			// The first thing that we do here is setup the parameters
			// Mode invisible
			UpdateParameters(GetMode());
		}
		/// <summary>
		/// Input and output registration both build the complete layout through UpdateParameters,
		/// and it begins with Params.Clear, so the second call replaces the first rather than
		/// adding to it; pManager is not used.
		/// </summary>
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			// The first thing that we do here is setup the parameters
			// Mode invisible
			UpdateParameters(GetMode());
		}
		private void UpdateParameters(Mode mode)
		{
			// Parameter counts by mode: Filled has 18 inputs (0–17), Unfilled has 14 (0–13) and
			// SolidSlab has 12 (0–11), and each has the single output Ret.
			switch (mode)
			{
				case Mode.Filled:
					Params.Clear();
					Params.RegisterInputParam(iBRun());
					Params.RegisterInputParam(iSName());
					Params.RegisterInputParam(iNDeckType());
					Params.RegisterInputParam(iSMatProp());
					Params.RegisterInputParam(iDThickness());
					Params.RegisterInputParam(iClrInt());
					Params.RegisterInputParam(iSNotes());
					Params.RegisterInputParam(iSGUID());
					Params.RegisterInputParam(iDSlabDepth());
					Params.RegisterInputParam(iDRibDepth());
					Params.RegisterInputParam(iDRibWidthTop());
					Params.RegisterInputParam(iDRibWidthBot());
					Params.RegisterInputParam(iDRibSpacing());
					Params.RegisterInputParam(iDShearThickness());
					Params.RegisterInputParam(iDUnitWeight());
					Params.RegisterInputParam(iDShearStudDiameter());
					Params.RegisterInputParam(iDShearStudHeight());
					Params.RegisterInputParam(iDShearStudFu());
					Params.RegisterOutputParam(iIReturn());
					break;

				case Mode.Unfilled:
					Params.Clear();
					Params.RegisterInputParam(iBRun());
					Params.RegisterInputParam(iSName());
					Params.RegisterInputParam(iNDeckType());
					Params.RegisterInputParam(iSMatProp());
					Params.RegisterInputParam(iDThickness());
					Params.RegisterInputParam(iClrInt());
					Params.RegisterInputParam(iSNotes());
					Params.RegisterInputParam(iSGUID());
					Params.RegisterInputParam(iDRibDepth());
					Params.RegisterInputParam(iDRibWidthTop());
					Params.RegisterInputParam(iDRibWidthBot());
					Params.RegisterInputParam(iDRibSpacing());
					Params.RegisterInputParam(iDShearThickness());
					Params.RegisterInputParam(iDUnitWeight());
					Params.RegisterOutputParam(iIReturn());
					break;

				case Mode.SolidSlab:
					Params.Clear();
					Params.RegisterInputParam(iBRun());
					Params.RegisterInputParam(iSName());
					Params.RegisterInputParam(iNDeckType());
					Params.RegisterInputParam(iSMatProp());
					Params.RegisterInputParam(iDThickness());
					Params.RegisterInputParam(iClrInt());
					Params.RegisterInputParam(iSNotes());
					Params.RegisterInputParam(iSGUID());
					Params.RegisterInputParam(iDSlabDepth());
					Params.RegisterInputParam(iDShearStudDiameter());
					Params.RegisterInputParam(iDShearStudHeight());
					Params.RegisterInputParam(iDShearStudFu());
					Params.RegisterOutputParam(iIReturn());
					break;

			}
			// Tells Grasshopper that the parameter list has changed, so the component is laid out
			// and drawn again.
			Params.OnParametersChanged();
		}
		private Mode GetMode()
		{
			// Reads the stored integer with 0 as the fallback, so a component that has never had
			// its mode set behaves as Filled.
			return (Mode)GetValue("Mode", (int)0);
		}

		internal static IGH_Param iBRun()
		{
			Param_Boolean Parameter = new Param_Boolean();
			Parameter.Name = "Run?";
			Parameter.NickName = "R?";
			Parameter.Description = "Run?";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			// Persistent data starts as false, so nothing is sent to the model until the user
			// turns Run on.
			Parameter.SetPersistentData(new object[] { false });
			return Parameter;
		}
		internal static IGH_Param iSName()
		{
			Param_String Parameter = new Param_String();
			Parameter.Name = "Name";
			Parameter.NickName = "N";
			Parameter.Description = "The name of a deck property. If this is an existing property, that property is modified; otherwise, a new property is added.";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iNDeckType()
		{
			Param_Integer Parameter = new Param_Integer();
			Parameter.Name = "DeckType";
			Parameter.NickName = "DT";
			Parameter.Description = "This is one of the following items in the eDeckType enumeration.";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iNShellType()
		{
			Param_Integer Parameter = new Param_Integer();
			Parameter.Name = "ShellType";
			Parameter.NickName = "ST";
			Parameter.Description = "This is one of the items in the eShellType enumeration. Please note that for deck properties, this is always Membrane.";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			// Offers only the value 3 in the input's named-value menu, and 3 is also the
			// persistent default, so the parameter starts at that value.
			Parameter.AddNamedValue("Membrane" + "," + 3, 3); // Shell Type is always Membrane, so make it the only option
			Parameter.SetPersistentData(new object[] { 3 });
			return Parameter;
		}

		internal static IGH_Param iSMatProp()
		{
			Param_String Parameter = new Param_String();
			Parameter.Name = "MatProp";
			Parameter.NickName = "MP";
			Parameter.Description = "The name of the material property for the area property.";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iDThickness()
		{
			Param_Number Parameter = new Param_Number();
			Parameter.Name = "Thickness";
			Parameter.NickName = "T";
			Parameter.Description = "The membrane thickness. [L]";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iClrInt()
		{
			Param_Colour Parameter = new Param_Colour();
			Parameter.Name = "Color";
			Parameter.NickName = "C";
			Parameter.Description = "The display color assigned to the property.";
			Parameter.Access = GH_ParamAccess.item;
			// Optional; when it is left empty, SolveInstance passes the default Color to
			// ConvertColorToInt.
			Parameter.Optional = true;
			return Parameter;
		}

		internal static IGH_Param iSNotes()
		{
			Param_String Parameter = new Param_String();
			Parameter.Name = "Notes";
			Parameter.NickName = "N";
			Parameter.Description = "The notes, if any, assigned to the property.";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = true;
			return Parameter;
		}
		internal static IGH_Param iSGUID()
		{
			Param_String Parameter = new Param_String();
			Parameter.Name = "GUID";
			Parameter.NickName = "G";
			Parameter.Description = "The GUID (global unique identifier), if any, assigned to the property.";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = true;
			return Parameter;
		}
		internal static IGH_Param iDSlabDepth()
		{
			Param_Number Parameter = new Param_Number();
			Parameter.Name = "SlabDepth";
			Parameter.NickName = "SD";
			Parameter.Description = "Slab Depth, tc";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iDRibDepth()
		{
			Param_Number Parameter = new Param_Number();
			Parameter.Name = "RibDepth";
			Parameter.NickName = "RD";
			Parameter.Description = "Rib Depth, hr";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iDRibWidthTop()
		{
			Param_Number Parameter = new Param_Number();
			Parameter.Name = "RibWidthTop";
			Parameter.NickName = "RWT";
			Parameter.Description = "Rib Width Top, wrt";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iDRibWidthBot()
		{
			Param_Number Parameter = new Param_Number();
			Parameter.Name = "RibWidthBot";
			Parameter.NickName = "RWB";
			Parameter.Description = "Rib Width Bottom, wrb";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iDRibSpacing()
		{
			Param_Number Parameter = new Param_Number();
			Parameter.Name = "RibSpacing";
			Parameter.NickName = "RS";
			Parameter.Description = "Rib Spacing, sr";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iDShearThickness()
		{
			Param_Number Parameter = new Param_Number();
			Parameter.Name = "ShearThickness";
			Parameter.NickName = "ST";
			Parameter.Description = "Deck Shear Thickness";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iDUnitWeight()
		{
			Param_Number Parameter = new Param_Number();
			Parameter.Name = "UnitWeight";
			Parameter.NickName = "UW";
			Parameter.Description = "Deck Unit Weight";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iDShearStudDiameter()
		{
			Param_Number Parameter = new Param_Number();
			Parameter.Name = "ShearStudDia";
			Parameter.NickName = "SSD";
			Parameter.Description = "Shear Stud Diameter";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iDShearStudHeight()
		{
			Param_Number Parameter = new Param_Number();
			Parameter.Name = "ShearStudHt";
			Parameter.NickName = "SSH";
			Parameter.Description = "Shear Stud Height, hs";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iDShearStudFu()
		{
			Param_Number Parameter = new Param_Number();
			Parameter.Name = "ShearStudFu";
			Parameter.NickName = "SSF";
			Parameter.Description = "Shear Stud Tensile Strength, Fu";
			Parameter.Access = GH_ParamAccess.item;
			Parameter.Optional = false;
			return Parameter;
		}
		internal static IGH_Param iIReturn()
		{
			Param_Integer Parameter = new Param_Integer();
			Parameter.Name = "Ret";
			Parameter.NickName = "R";
			Parameter.Description = "Returns zero if the property data is successfully initialized; otherwise it returns a nonzero value.";
			Parameter.Access = GH_ParamAccess.item;
			// No Optional flag is set because this is only used as an output.
			return Parameter;
		}

		public bool CanInsertParameter(GH_ParameterSide side, int index)
		{
			// Returning false from both checks stops users from adding or removing parameters on
			// the canvas; only a mode change alters the list.
			return false;
		}
		public bool CanRemoveParameter(GH_ParameterSide side, int index)
		{
			return false;
		}
		public IGH_Param CreateParameter(GH_ParameterSide side, int index)
		{
			return null;
		}

		/// <summary>
		/// Builds the layout for the stored mode before the saved parameters are read onto it.
		/// </summary>
		public override bool Read(GH_IReader reader)
		{
			// Utilities.StoredMode supplies the saved mode, with 0 (Filled) as the fallback.
			UpdateParameters((Mode)Utilities.StoredMode(reader, 0));
			return base.Read(reader);
		}
		public bool DestroyParameter(GH_ParameterSide side, int index)
		{
			// Grasshopper removes parameters only when these checks allow it, and they never do,
			// so this method and the empty maintenance method below have no effect in practice.
			return true;
		}
		public void VariableParameterMaintenance()
		{
		}
		protected override void BeforeSolveInstance()
		{
			base.BeforeSolveInstance();
			// Sets the active component and the conversion factors once per solution before any
			// SolveInstance call, so every iteration converts with the current factors.
			Utilities.SetGH_ActiveObject(this);
			Utilities.SetConversionFactors();
		}
		protected override void AfterSolveInstance()
		{
			base.AfterSolveInstance();
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			//declaring and initializing variables
			//and also to get errors if they aren't initialized
			bool bRun = default(bool);

			//check the data
			if (!DA.GetData(0, ref bRun)) { return; }

			//if false, don't run
			if (bRun == false) { return; }

			//stop if Etabs is not attached
			if (!Utilities.IsAttached()) { return; }

			// Declared after the early exits, so nothing is output unless Run is true, the model
			// is attached and a name is given.
			int Return = 0;

			//basic deck inputs
			string SName = null;
			// The integer goes to eDeckType with a plain cast below, so any integer passes through
			// unchecked.
			int NDeckType = default(int);
			// Shell type 3 is always sent, whatever the inputs.
			int NShellType = 3; //always shell type Membrane for decks
			string SMatProp = null;
			double DThickness = default(double);
			Color ClrInt = default(System.Drawing.Color);
			string SNotes = default(string);
			string SGUID = default(string);

			// name
			if (!DA.GetData(1, ref SName)) { return; }

			// deck type
			DA.GetData(2, ref NDeckType);

			//shell type - defaults to membrane

			// inputs continued
			DA.GetData(3, ref SMatProp);
			// Results of these GetData calls are ignored, so an input with no data leaves its
			// default: 0 for numbers, null for strings and an empty Color.
			DA.GetData(4, ref DThickness);
			DA.GetData(5, ref ClrInt);
			DA.GetData(6, ref SNotes);
			DA.GetData(7, ref SGUID);

			int colorInt = Utilities.ConvertColorToInt(ClrInt);

			// SetDeck creates or updates the basic property first; its return code is overwritten
			// by the mode-specific call below, so Ret reports that call.
			Return = Utilities.SapModel.PropArea.SetDeck(SName, (eDeckType)NDeckType, (eShellType)NShellType, SMatProp, DThickness, colorInt, SNotes, SGUID);

			//deck inputs all modes
			double DSlabDepth = 0;
			// Every mode reads only part of these; the rest stay 0 and are not passed on.
			double DRibDepth = 0;
			double DRibWidthTop = 0;
			double DRibWidthBot = 0;
			double DRibSpacing = 0;
			double DShearThickness = 0;
			double DShearStudDiameter = 0;
			double DShearStudHeight = 0;
			double DShearStudFu = 0;
			double DUnitWeight = 0;

			// Reads the mode again at solve time, so the index layout used here matches the one
			// UpdateParameters last built.
			switch (GetMode())
			{

				case Mode.Filled:
					{

						// basic deck inputs
						DA.GetData(8, ref DSlabDepth);
						// Filled indices follow the Filled layout: SlabDepth at 8 through
						// ShearStudFu at 17.
						DA.GetData(9, ref DRibDepth);
						DA.GetData(10, ref DRibWidthTop);
						DA.GetData(11, ref DRibWidthBot);
						DA.GetData(12, ref DRibSpacing);
						DA.GetData(13, ref DShearThickness);
						DA.GetData(14, ref DUnitWeight);
						DA.GetData(15, ref DShearStudDiameter);
						DA.GetData(16, ref DShearStudHeight);
						DA.GetData(17, ref DShearStudFu);

						// Unit conversions

						Utilities.ConvertToDefaultUnits(ref DUnitWeight, Utilities.Unit.Force_Area);
						// Only unit weight (as force per area) and stud strength (as stress) go
						// through ConvertToDefaultUnits; the depths, widths, spacing and stud size
						// go to the API as entered.
						Utilities.ConvertToDefaultUnits(ref DShearStudFu, Utilities.Unit.StressInput);

						Return = Utilities.SapModel.PropArea.SetDeckFilled(SName, DSlabDepth, DRibDepth, DRibWidthTop, DRibWidthBot, DRibSpacing, DShearThickness, DUnitWeight, DShearStudDiameter, DShearStudHeight, DShearStudFu);
						// CheckRet handles a nonzero code; the code is also sent to output 0 after
						// the switch.
						Utilities.CheckRet(Return);
						break;

					}
				case Mode.Unfilled:
					{
						// deck inputs
						DA.GetData(8, ref DRibDepth);
						// Unfilled has no SlabDepth input, so every index shifts down by one:
						// RibDepth at 8 through UnitWeight at 13.
						DA.GetData(9, ref DRibWidthTop);
						DA.GetData(10, ref DRibWidthBot);
						DA.GetData(11, ref DRibSpacing);
						DA.GetData(12, ref DShearThickness);
						DA.GetData(13, ref DUnitWeight);

						// Unit conversions

						Utilities.ConvertToDefaultUnits(ref DUnitWeight, Utilities.Unit.Force_Area);

						Return = Utilities.SapModel.PropArea.SetDeckUnfilled(SName, DRibDepth, DRibWidthTop, DRibWidthBot, DRibSpacing, DShearThickness, DUnitWeight);

						Utilities.CheckRet(Return);
						break;
					}

				case Mode.SolidSlab:
					{
						// deck inputs
						DA.GetData(8, ref DSlabDepth);
						// SolidSlab keeps SlabDepth at 8, and the stud inputs follow at 9–11
						// because it has no rib inputs.
						DA.GetData(9, ref DShearStudDiameter);
						DA.GetData(10, ref DShearStudHeight);
						DA.GetData(11, ref DShearStudFu);

						// Unit conversions

						Utilities.ConvertToDefaultUnits(ref DShearStudFu, Utilities.Unit.StressInput);

						Return = Utilities.SapModel.PropArea.SetDeckSolidSlab(SName, DSlabDepth, DShearStudDiameter, DShearStudHeight, DShearStudFu);
						Utilities.CheckRet(Return);
						break;

					}
			}
			//sending the output to Grasshopper
			DA.SetData(0, Return);
		}

		protected override System.Drawing.Bitmap Icon
		{
			get
			{
				// Loads the embedded bitmap resource and makes its default transparent colour
				// see-through before it is returned.
				Bitmap icon = Properties.Resources.DefineDeckSections;
				icon.MakeTransparent();
				return icon;
			}
		}
		public override Guid ComponentGuid
		{
			get
			{
				// Grasshopper saves this fixed GUID in definitions and finds the component by it
				// when loading, so changing it stops saved files from finding this component.
				Guid ghOldId = new Guid("{a39a513e-3127-4355-85f0-866feb65a29a}");
				return ghOldId;
			}
		}
	}
}
