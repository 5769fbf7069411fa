/*
 * The builder casts an edge's ValueA to this type, and 0 means Undefined.
 */
namespace OntologyUmkb.Models.Enums
{
    public enum FormatField : int
    {
        Undefined = 0,
        RangeValue = 1,
        ValueDot = 2,
        Percent = 3,
        Unit = 4,
        Concept = 5
    }
}
