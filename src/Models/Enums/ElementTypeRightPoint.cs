/*
 * Right-point kinds, where Level is 10, leaving a gap after 1.
 */
namespace OntologyUmkb.Models.Enums
{
    public enum ElementTypeRightPoint : int
    {
        NotInheritance = 0,
        Inheritance = 1,
        Level = 10
    }
}
