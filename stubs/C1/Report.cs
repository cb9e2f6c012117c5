// Stand-in for the two report namespaces of the outside library, C1.Win.C1Report and
// C1.C1Report. C1PrintForm.cs only names them in `using` lines, and a namespace exists only
// while it holds a type, so each holds one empty placeholder.
namespace C1.Win.C1Report
{
    public static class Placeholder
    {
    }
}

namespace C1.C1Report
{
    public static class Placeholder
    {
    }
}
