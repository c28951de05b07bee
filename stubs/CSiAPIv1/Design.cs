// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: the
// design parts. No design is computed: summaries return the design records the model holds.
namespace CSiAPIv1
{
    public class cDesignSteel : cApiPart
    {
        internal cDesignSteel(cSapModel model) : base(model) { }
    }

    public class cDesignConcrete : cApiPart
    {
        internal cDesignConcrete(cSapModel model) : base(model) { }
    }

    public class cDesignCompositeBeam : cApiPart
    {
        internal cDesignCompositeBeam(cSapModel model) : base(model) { }
    }

    public class cDesignShearWall : cApiPart
    {
        internal cDesignShearWall(cSapModel model) : base(model) { }
    }

    public class cDesignConcreteSlab : cApiPart
    {
        internal cDesignConcreteSlab(cSapModel model) : base(model) { DesignStrip = new cDesignStrip(model); }

        public cDesignStrip DesignStrip { get; }
    }

    public class cDesignStrip : cDefinitions
    {
        internal cDesignStrip(cSapModel model) : base(model, "DesignStrip") { }
    }
}
