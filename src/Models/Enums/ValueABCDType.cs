/*
 * Names the four value slots A to D as 0 through 3.
 */
namespace OntologyUmkb.Models.Enums
{
    public enum ValueABCDType : int
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3,
    }
}
