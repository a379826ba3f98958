// Stand-in for the Plugin.Share NuGet package (CrossShare.Current): written from the app's calls; not the real package.
// Sharing prints what the device would share. ShareImage is not Plugin.Share API: it is the app's own call
// (ResultsController), kept here in the stand-in.
using System.Threading.Tasks;
using Plugin.Share.Abstractions;
using UIKit;

namespace Plugin.Share.Abstractions
{
    public interface IShare
    {
        Task ShareLink(string url, string message = null, string title = null);
        Task ShareImage(byte[] image, string title, string message);
    }
}

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static IShare Current { get; } = new DeviceShare();

        sealed class DeviceShare : IShare
        {
            public Task ShareLink(string url, string message = null, string title = null)
            {
                Device.Print($"[share link] {url} | {message} | {title}");
                return Task.CompletedTask;
            }

            public Task ShareImage(byte[] image, string title, string message)
            {
                Device.Print($"[share image] {image?.Length ?? 0} bytes: {message}");
                return Task.CompletedTask;
            }
        }
    }
}
