/*
 * Three activation outcomes: ACTIVATED, DEMO or ERROR, with ACTIVATED as value 0.
 */
namespace EduUtils.Interface.DRM.Code.Activation
{
    public enum ActivatorStatus
    {
        ACTIVATED, DEMO, ERROR
    }
}
