// Stand-in for Xamarin.iOS AVFoundation and AudioToolbox: written from the app's calls; not the real framework.
// Nothing is played or spoken: the device prints `[sound] <file>`, `[vibrate]` and `[speak] <text>`,
// and raises the finished events later on the main queue.
using System;
using System.IO;
using Foundation;
using UIKit;

namespace AudioToolbox
{
    public class SystemSound : NSObject
    {
        public SystemSound(uint soundId) { }
        public void PlayAlertSound() => Device.Print("[vibrate]");
    }
}

namespace AVFoundation
{
    public class AVStatusEventArgs : EventArgs { }

    public class AVAudioPlayer : NSObject
    {
        string file;
        public static AVAudioPlayer FromUrl(NSUrl url) =>
            url?.Path != null && File.Exists(url.Path) ? new AVAudioPlayer { file = Path.GetFileName(url.Path) } : null;
        public nint NumberOfLoops { get; set; }
        public float Volume { get; set; }
        public double CurrentTime { get; set; }
        public event EventHandler<AVStatusEventArgs> FinishedPlaying;
        public bool PrepareToPlay() => true;
        public bool Play()
        {
            Device.Print("[sound] " + file);
            // FinishedPlaying is posted after every Play, whatever NumberOfLoops holds. In
            // AVFoundation a negative count loops until stopped and never finishes.
            Device.Post(() => FinishedPlaying?.Invoke(this, new AVStatusEventArgs()));
            return true;
        }
    }

    public enum AVAudioSessionCategory { Ambient }

    [Flags]
    public enum AVAudioSessionCategoryOptions { DuckOthers = 2 }

    public class AVAudioSession : NSObject
    {
        static readonly AVAudioSession shared = new AVAudioSession();
        public static AVAudioSession SharedInstance() => shared;
        public static NSString ModeDefault { get; } = new NSString("AVAudioSessionModeDefault");
        public NSError SetCategory(AVAudioSessionCategory category, AVAudioSessionCategoryOptions options) => null;
        public bool SetMode(NSString mode, out NSError error) { error = null; return true; }
        public NSError SetActive(bool active) => null;
    }

    public class AVSpeechSynthesisVoice : NSObject
    {
        /// <summary>
        /// A voice is returned for any language here, unlike AVFoundation, which gives null for a
        /// language it has no voice for.
        /// </summary>
        public static AVSpeechSynthesisVoice FromLanguage(string language) => new AVSpeechSynthesisVoice();
    }

    public class AVSpeechUtterance : NSObject
    {
        internal readonly string text;
        public AVSpeechUtterance(string text) { this.text = text; }
        public static float DefaultSpeechRate => 0.5f;
        public float Rate { get; set; }
        public AVSpeechSynthesisVoice Voice { get; set; }
        public float Volume { get; set; }
    }

    public class AVSpeechSynthesizerUteranceEventArgs : EventArgs { }

    public class AVSpeechSynthesizer : NSObject
    {
        public event EventHandler<AVSpeechSynthesizerUteranceEventArgs> DidFinishSpeechUtterance;
        public void SpeakUtterance(AVSpeechUtterance utterance)
        {
            Device.Print("[speak] " + utterance.text);
            Device.Post(() => DidFinishSpeechUtterance?.Invoke(this, new AVSpeechSynthesizerUteranceEventArgs()));
        }
    }
}
