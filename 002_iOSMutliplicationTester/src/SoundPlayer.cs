using System;

using AudioToolbox;
using AVFoundation;
using CoreFoundation;
using Foundation;

namespace iOSMutliplicationTester
{
    /// <summary>
    /// Plays the bundled wav effects and the vibration alert; each sound starts on its own dispatch
    /// queue.
    /// </summary>
    public class SoundPlayer
    {
        #region vars

        public static SoundPlayer instance;

        protected NSUrl url;

        AVAudioPlayer soundEffect;
        private Single effectsVolume;

        #endregion

        #region properties

        /// <summary>
        /// Write-only. The value is read when each sound starts, so a change affects only sounds
        /// that start later.
        /// </summary>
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
            var vibrations = 1;

            for (int i = 0; i < vibrations; i++)
            {
                // The 1520 system sound is played as an alert once for each count in vibrations.
                new SystemSound(1520).PlayAlertSound();
            }
        }


        public void playSound(string soundName)
        {
            // A new serial queue is made for each call, so sounds do not wait for each other, yet
            // url and soundEffect are fields shared by all calls.
            DispatchQueue q = new DispatchQueue("playSound");
            q.DispatchAsync(
                delegate
                {
                    string filePath = NSBundle.MainBundle.PathForResource(soundName, "wav");

                    url = NSUrl.FromFilename(filePath);
                    filePath = url.Path;

                    soundEffect = AVAudioPlayer.FromUrl(url);
                    soundEffect.NumberOfLoops = 0;
                    soundEffect.Volume = effectsVolume;

                    soundEffect.FinishedPlaying += this.player_FinishedPlaying;

                    NSError error = null;

                    // Ambient with DuckOthers lowers other apps' audio while the effect plays, and
                    // the session is set active before Play.
                    error = AVAudioSession.SharedInstance().SetCategory(AVAudioSessionCategory.Ambient, AVAudioSessionCategoryOptions.DuckOthers);
                    AVAudioSession.SharedInstance().SetMode(AVAudioSession.ModeDefault, out error);
                    AVAudioSession.SharedInstance().SetActive(true);

                    if (error != null) { System.Diagnostics.Debug.WriteLine("Category error: " + error.Description); };

                    soundEffect.PrepareToPlay();
                    if (!soundEffect.Play())
                    {
                        throw new Exception("oh crap");
                    }
                });
        }

		/// <summary>
		/// Resets and disposes the player and deactivates the session; the field is cleared last so
		/// the sender is still reachable while cleaning up.
		/// </summary>
		private void player_FinishedPlaying(object sender, AVStatusEventArgs e)
		{
            soundEffect.CurrentTime = 0;
            soundEffect.FinishedPlaying -= player_FinishedPlaying;
            soundEffect.Dispose();

            AVAudioSession.SharedInstance().SetActive(false);

            soundEffect = null;
		}

        #endregion
    }
}
