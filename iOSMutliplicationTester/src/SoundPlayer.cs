/*
 * Plays short bundled wav effects by name, each on its own AVAudioPlayer built on a background
 * dispatch queue, and vibrates through a system sound. Each player sits in a locked set until it
 * finishes or fails to start. The finish handler then disposes it and deactivates the shared audio
 * session once the set is empty. The ambient category with ducking is set before every play, and
 * the player's volume is read from effectsVolume when the player is made.
 */
using System;
using System.Collections.Generic;

using AudioToolbox;
using AVFoundation;
using CoreFoundation;
using Foundation;

namespace iOSMutliplicationTester
{
    public class SoundPlayer
    {
        #region vars

        /// <summary>
        /// The shared instance; it is not assigned in this class.
        /// </summary>
        public static SoundPlayer instance;

        protected NSUrl url;

        /// <summary>
        /// The players still playing, each kept until it finishes so none is collected mid-sound.
        /// </summary>
        readonly HashSet<AVAudioPlayer> soundEffects = new HashSet<AVAudioPlayer>();
        /// <summary>
        /// A float field starts at 0, so players play at volume 0 until EffectsVolume is set.
        /// </summary>
        private Single effectsVolume;

        #endregion

        #region properties

        public Single EffectsVolume
        {
            set
            {
                effectsVolume = value;
            }
        }

        #endregion

        #region constructors

        public SoundPlayer ()
        {
        }

        #endregion

        #region methods

        public void playCorrectSound ()
        {
            playSound("good");
        }
		
        public void playWrongSound ()
        {
            playSound("bad");
        }

        public void playFinishedSound ()
        {
            playSound("completed");
        }

        public void vibrate ()
		{
            // With vibrations at 1, the loop plays the alert once.
            var vibrations = 1;

            for (int i = 0; i < vibrations; i++)
            {
                new SystemSound(1520).PlayAlertSound();
            }
        }


        public void playSound(string soundName)
        {
            // A new serial queue is made for each call, so sounds do not wait for each other; each
            // call has its own url and player.
            DispatchQueue q = new DispatchQueue("playSound");
            q.DispatchAsync(
                delegate
                {
                    // Example: "good" looks up good.wav in the main bundle.
                    string filePath = NSBundle.MainBundle.PathForResource(soundName, "wav");

                    NSUrl url = NSUrl.FromFilename(filePath);

                    AVAudioPlayer soundEffect = AVAudioPlayer.FromUrl(url);
                    // Locked because calls run on separate queues and the finish handler also
                    // changes the set.
                    lock (soundEffects) soundEffects.Add(soundEffect);
                    soundEffect.NumberOfLoops = 0;
                    soundEffect.Volume = effectsVolume;

                    soundEffect.FinishedPlaying += this.player_FinishedPlaying;

                    NSError error = null;

                    // The session is configured on every play; any category or mode error is only
                    // logged, and playing goes on.
                    error = AVAudioSession.SharedInstance().SetCategory(AVAudioSessionCategory.Ambient, AVAudioSessionCategoryOptions.DuckOthers);
                    AVAudioSession.SharedInstance().SetMode(AVAudioSession.ModeDefault, out NSError modeError);
                    AVAudioSession.SharedInstance().SetActive(true);

                    if (error != null) { System.Diagnostics.Debug.WriteLine("Category error: " + error.Description); };
                    if (modeError != null) { System.Diagnostics.Debug.WriteLine("Mode error: " + modeError.Description); };

                    soundEffect.PrepareToPlay();
                    // If Play returns false, the finish handler is called directly, so the failed
                    // player is still removed and disposed; e is null then.
                    if (!soundEffect.Play())
                    {
                        System.Diagnostics.Debug.WriteLine("Play error: " + soundName);
                        player_FinishedPlaying(soundEffect, null);
                    }
                });
        }

		/// <summary>
		/// Resets and disposes the player that finished, the sender, and deactivates the session
		/// once no other player is playing.
		/// </summary>
		private void player_FinishedPlaying(object sender, AVStatusEventArgs e)
		{
            var soundEffect = (AVAudioPlayer)sender;
            soundEffect.CurrentTime = 0;
            soundEffect.FinishedPlaying -= player_FinishedPlaying;
            soundEffect.Dispose();

            lock (soundEffects)
            {
                soundEffects.Remove(soundEffect);
                // Inside the lock, so the session is deactivated only when the last tracked player
                // is removed.
                if (soundEffects.Count == 0) AVAudioSession.SharedInstance().SetActive(false);
            }
		}

        #endregion
    }
}
