/*
 * Three directions between base and crucial ends, numbered 0 to 2.
 */
namespace OntologyUmkb.Models.Enums
{
    public enum EdgeDirection : int
    {
        BaseToCrucial = 0,
        CrucialToBase = 1,
        BothDirection = 2
    }
}
