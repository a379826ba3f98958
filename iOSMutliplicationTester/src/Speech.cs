/*
 * Speaks text in US English at the default rate and half volume, using a new AVSpeechSynthesizer
 * for each call. Each synthesizer is kept in a set until its finish event, which unsubscribes it,
 * disposes it and drops it from the set. speakEquation turns two operands into a phrase. Any
 * exception while building or starting speech is logged and not rethrown.
 */
using System;
using System.Collections.Generic;

using AVFoundation;
using Foundation;

namespace iOSMutliplicationTester
{
    public class Speech
    {
        #region vars

        /// <summary>
        /// The shared instance; it is not assigned in this class.
        /// </summary>
        public static Speech instance;

        /// <summary>
        /// The synthesizers still speaking, each kept until it finishes so none is collected mid-speech.
        /// </summary>
        protected readonly HashSet<AVSpeechSynthesizer> speaking = new HashSet<AVSpeechSynthesizer>();

        #endregion

        #region constructors

        public Speech()
        {

        }

        #endregion

        #region methods

        public void speakEquation(Int32 first, Int32 second)
        {
            // Example: 6 and 7 become "6 times 7".
            this.speak(first.ToString() + " times " + second);
        }

        public void speak(String text)
        {
            try
            {
                var speechUtterance = new AVSpeechUtterance(text)
                {
                    Rate = AVSpeechUtterance.DefaultSpeechRate,
                    Voice = AVSpeechSynthesisVoice.FromLanguage("en-US"),
                    Volume = 0.50f
                };

                var synthesizer = new AVSpeechSynthesizer();
                // Added before speaking starts, so a reference exists for the whole utterance.
                speaking.Add(synthesizer);
                synthesizer.SpeakUtterance(speechUtterance);


                synthesizer.DidFinishSpeechUtterance += SpeechSynthesizer_DidFinishSpeechUtterance;
            }
            catch(Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Speech error: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs when an utterance finishes, with the synthesizer that spoke it as the sender.
        /// </summary>
        private void SpeechSynthesizer_DidFinishSpeechUtterance(object sender, AVSpeechSynthesizerUteranceEventArgs e)
        {
            var synthesizer = (AVSpeechSynthesizer)sender;

            // unsubscribe then dispose
            synthesizer.DidFinishSpeechUtterance -= SpeechSynthesizer_DidFinishSpeechUtterance;
            synthesizer.Dispose();
            speaking.Remove(synthesizer);
        }

        #endregion
    }
}
