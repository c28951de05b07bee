// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: the
// model's named definitions (materials, sections, load patterns and cases, combinations, labels,
// grid systems, stories, towers, …).
namespace CSiAPIv1
{
    public class cPropMaterial : cDefinitions
    {
        internal cPropMaterial(cSapModel model) : base(model, "PropMaterial") { }
    }

    public class cPropFrame : cDefinitions
    {
        internal cPropFrame(cSapModel model) : base(model, "PropFrame") { }
    }

    public class cPropArea : cDefinitions
    {
        internal cPropArea(cSapModel model) : base(model, "PropArea") { }
    }

    public class cLoadPatterns : cDefinitions
    {
        internal cLoadPatterns(cSapModel model) : base(model, "LoadPattern") { }
    }

    public class cLoadCases : cDefinitions
    {
        internal cLoadCases(cSapModel model) : base(model, "LoadCase") { }
    }

    public class cCombo : cDefinitions
    {
        internal cCombo(cSapModel model) : base(model, "RespCombo") { }
    }

    public class cPierLabel : cDefinitions
    {
        internal cPierLabel(cSapModel model) : base(model, "PierLabel") { }
    }

    public class cSpandrelLabel : cDefinitions
    {
        internal cSpandrelLabel(cSapModel model) : base(model, "SpandrelLabel") { }
    }

    public class cGridSys : cDefinitions
    {
        internal cGridSys(cSapModel model) : base(model, "GridSys") { }
    }

    public class cStory : cDefinitions
    {
        internal cStory(cSapModel model) : base(model, "Story") { }
    }

    public class cTower : cDefinitions
    {
        internal cTower(cSapModel model) : base(model, "Tower") { }
    }

    public class cDiaphragm : cDefinitions
    {
        internal cDiaphragm(cSapModel model) : base(model, "Diaphragm") { }
    }

    public class cFunction : cDefinitions
    {
        internal cFunction(cSapModel model) : base(model, "Func") { }
    }

    public class cGenDispl : cDefinitions
    {
        internal cGenDispl(cSapModel model) : base(model, "GDispl") { }
    }

    public class cConstraintDef : cDefinitions
    {
        internal cConstraintDef(cSapModel model) : base(model, "ConstraintDef") { }
    }

    public class cPropLink : cDefinitions
    {
        internal cPropLink(cSapModel model) : base(model, "PropLink") { }
    }

    public class cPropTendon : cDefinitions
    {
        internal cPropTendon(cSapModel model) : base(model, "PropTendon") { }
    }

    public class cPropPointSpring : cDefinitions
    {
        internal cPropPointSpring(cSapModel model) : base(model, "PropPointSpring") { }
    }

    public class cPropLineSpring : cDefinitions
    {
        internal cPropLineSpring(cSapModel model) : base(model, "PropLineSpring") { }
    }

    public class cPropAreaSpring : cDefinitions
    {
        internal cPropAreaSpring(cSapModel model) : base(model, "PropAreaSpring") { }
    }

    public class cPropCable : cDefinitions
    {
        internal cPropCable(cSapModel model) : base(model, "PropCable") { }
    }
}
