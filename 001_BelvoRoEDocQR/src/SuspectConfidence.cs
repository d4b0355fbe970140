/*
 * Three ordered confidence grades, from Low (1) to High (3).
 */
namespace BelvoRo.EDocQR
{
    /// <summary>
    /// No member is 0, so a default value matches no grade.
    /// </summary>
    public enum SuspectConfidence
    {
        Low = 1,
        Medium = 2,
        High = 3,
    }
}
