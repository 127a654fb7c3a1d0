/*
 * Kinds of progress signal: Core advances the loading dialog on Message and shows an OK dialog on
 * Error.
 */
namespace NetflixAlphaPlugin
{
    public enum SignalObjectType
    {
        Message,
        Error
    }
}
