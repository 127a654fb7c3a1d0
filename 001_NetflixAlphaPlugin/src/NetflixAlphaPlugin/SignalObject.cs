/*
 * Signal record carrying a kind, an integer progress value, text and an optional payload. The two
 * factories build the Message and Error kinds with the given progress and text.
 */
using System;

namespace NetflixAlphaPlugin
{
    public class SignalObject
    {
        public SignalObjectType Type { get; set; }
        public int Value { get; set; }
        public string Text { get; set; }
        public object Payload { get; set; }

        public static SignalObject CreateMessage(int progress, string text)
        {
            return new SignalObject
            {
                Type = SignalObjectType.Message,
                Text = text,
                Value = progress,
            };
        }

        /// <summary>
        /// An Error signal keeps the exception in Payload, while CreateMessage leaves Payload null.
        /// </summary>
        public static SignalObject CreateError(int progress, string text, Exception e)
        {
            return new SignalObject
            {
                Type = SignalObjectType.Error,
                Text = text,
                Value = progress,
                Payload=e
            };
        }


    }
}
