// The host's part: reads "add NAME", "remove NAME" and "set NAME VOLUME STATE" lines.
#:project ../src/Resolver.csproj
#:property AllowUnsafeBlocks=true
using Common.DeviceCallbacks;
using Common.DeviceDetection;
using Contract.Audio.SpeakerVolumeGameLib;
using Resolver;
using SimpleInjector;

// The callback is registered before the package and before the first lookup, because
// SimpleInjector locks the container once it resolves anything, and later registrations would
// throw.
Container container = new Container();
container.RegisterInstance<IAudioVolumeCallback>(new PrintingCallback());
using CAudioSpeakerGamePackage package = new CAudioSpeakerGamePackage();
package.RegisterServices(container);
// Single throws unless the package registered exactly one speaker-volume resolver.
IDeviceFeatureResolver<SpeakerVolumeGame> resolver = container.GetAllInstances<IDeviceFeatureResolver<SpeakerVolumeGame>>().Single();
string? line;
while ((line = Console.ReadLine()) != null)
{
	// A line such as "set Speakers 40 1" splits on single spaces into four words. words[1] is read
	// before the command is checked, so every line needs a device name.
	string[] words = line.Split(' ');
	DeviceDetection_EventArgs deviceArgs = new DeviceDetection_EventArgs { Device = words[1] };
	if (words[0] == "add")
	{
		resolver.DeviceAdded(deviceArgs);
	}
	else if (words[0] == "remove")
	{
		resolver.DeviceRemoved(deviceArgs);
	}
	else
	{
		// Any first word other than add or remove is treated as set. uint.Parse rejects a negative
		// volume, and both parses throw on text that is not a number.
		resolver.Set(new SpeakerVolumeGame { Device = words[1], Value = uint.Parse(words[2]), State = int.Parse(words[3]) });
	}
}

unsafe class PrintingCallback : IAudioVolumeCallback
{
	/// <summary>
	/// new string(char*) copies characters up to the first null, so name must point to a
	/// null-terminated UTF-16 string.
	/// </summary>
	public void SpeakerVolumeGame(char* name, int volume)
	{
		Console.WriteLine(new string(name) + " volume " + volume);
	}

	public void SpeakerMuteGame(char* name, bool muted)
	{
		Console.WriteLine(new string(name) + " muted " + muted);
	}
}
