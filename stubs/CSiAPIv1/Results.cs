// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: the
// analysis results. No analysis is computed: results are the result records the model holds for
// the cases and combinations selected for output.
namespace CSiAPIv1
{
    public class cAnalysisResults : cApiPart
    {
        internal cAnalysisResults(cSapModel model) : base(model) { }
    }
}
