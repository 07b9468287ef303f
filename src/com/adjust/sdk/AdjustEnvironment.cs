/*
 * Adjust SDK environment choice: Sandbox is 0 and Production 1 by implicit numbering.
 */
namespace com.adjust.sdk {
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }
}
