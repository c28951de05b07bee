/*
 * Grasshopper component that, while Run? is true and a model is attached, redraws one window of
 * the model or all of them. It outputs the integer that the API returns. Window 0 means every
 * window, and Zoom decides whether the current zoom is kept.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

namespace Kudu.View
{
    public class RefreshView : GH_Component
    {
        public RefreshView() : base("Refresh View", "RfrshVw", "CSiAPIv1.SapModel.View.RefreshView(). Refreshes the view for the specified window(s).", "Kudu", "$View") { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run?", "R?", "Run?", GH_ParamAccess.item, false);
            // Defaults to 0, which targets all windows, so leaving it unconnected refreshes every
            // view.
            pManager.AddIntegerParameter("Window", "W", "This is 0 meaning all windows or an existing window number. It indicates the window(s) to have its view refreshed.", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Zoom", "Z", "If this item is True, the window zoom is maintained when the view is refreshed. If it is False, the zoom returns to a default zoom.", GH_ParamAccess.item, true);

            // Both optional inputs carry defaults, so only Run? must be supplied.
            pManager[1].Optional = true;
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Ret", "R", "Returns zero if the window views are successfully refreshed; otherwise it returns a nonzero value.", GH_ParamAccess.item);
        }
        protected override void BeforeSolveInstance()
        {
            base.BeforeSolveInstance();
            Utilities.SetGH_ActiveObject(this);
        }
        protected override void AfterSolveInstance()
        {
            base.AfterSolveInstance();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool runMe = false;
            if (!DA.GetData("Run?", ref runMe)) return;
            if (!runMe) return;
            // All three guards return before any API call, leaving the output empty rather than
            // setting a return code.
            if (!Utilities.IsAttached()) return;

            int Window = 0;
            bool Zoom = true;
            // If an input has no data, GetData leaves the local unchanged, so the initial values 0
            // and true are used.
            DA.GetData("Window", ref Window);
            DA.GetData("Zoom", ref Zoom);

            // Passes the inputs straight through with no range check; an invalid window number is
            // reported only through Ret.
            int Ret = Utilities.SapModel.View.RefreshView(Window, Zoom);

            Utilities.CheckRet(Ret);
            DA.SetData(0, Ret);
        }
        protected override Bitmap Icon
        {
            get
            {
                Bitmap Im = Properties.Resources.RunAnalysis;
                Im.MakeTransparent();
                return Im;
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("ee5d894b-74da-4668-9409-7fceddf1f066"); }
        }
    }
}
