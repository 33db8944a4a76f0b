/*
 * Enumerates attachment kinds; Unknown is zero, the default value.
 */
namespace CallaVik
{
    enum AttachmenType : int
    {
        Unknown,
        PIT,
        HL7,
        CDA
    }
}
