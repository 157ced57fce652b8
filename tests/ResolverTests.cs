/*
 * These tests build a fresh container per test, register the test class itself as the audio
 * callback, let the package add its services, and announce a "Speakers" device to the single
 * speaker-volume resolver. Each callback call is recorded in m_events as "name value", so the
 * assertions compare exactly which reports arrive and in what order. They check that disposing the
 * package or removing the device silences sets. They also check that state 0 mutes, while state 1
 * sets the volume and then unmutes.
 */
using System.Collections.Generic;
using System.Linq;
using Common.DeviceCallbacks;
using Common.DeviceDetection;
using Contract.Audio.SpeakerVolumeGameLib;
using Resolver;
using SimpleInjector;
using Xunit;

public unsafe class ResolverTests : IAudioVolumeCallback
{
	private List<string> m_events = new List<string>();

	private Container m_container = new Container();

	private CAudioSpeakerGamePackage m_package = new CAudioSpeakerGamePackage();

	private IDeviceFeatureResolver<SpeakerVolumeGame> m_resolver;

	public ResolverTests()
	{
		// Registration has to come before the lookup in the next lines, since SimpleInjector locks
		// the container after its first resolution.
		m_container.RegisterInstance<IAudioVolumeCallback>(this);
		m_package.RegisterServices(m_container);
		m_resolver = m_container.GetAllInstances<IDeviceFeatureResolver<SpeakerVolumeGame>>().Single();
		// Adding the device here lets later sets on "Speakers" produce callbacks;
		// RemovedDeviceIsNotSet undoes it.
		m_resolver.DeviceAdded(new DeviceDetection_EventArgs { Device = "Speakers" });
	}

	void IAudioVolumeCallback.SpeakerVolumeGame(char* name, int volume)
	{
		m_events.Add(new string(name) + " " + volume);
	}

	void IAudioVolumeCallback.SpeakerMuteGame(char* name, bool muted)
	{
		// bool formats as "True" or "False", which the expected strings match.
		m_events.Add(new string(name) + " " + muted);
	}

	private void Set(uint value, int state)
	{
		m_resolver.Set(new SpeakerVolumeGame { Device = "Speakers", Value = value, State = state });
	}

	[Fact]
	public void PackageRegistersOneResolverUntilDisposed()
	{
		Assert.IsType<GameVolResolver>(m_resolver);
		// A second lookup must return the same object, so the resolver is held as a single
		// instance.
		Assert.Same(m_resolver, m_container.GetAllInstances<IDeviceFeatureResolver<SpeakerVolumeGame>>().Single());
		m_package.Dispose();
		Set(50, 0);
		Assert.Empty(m_events);
	}

	[Fact]
	public void RemovedDeviceIsNotSet()
	{
		m_resolver.DeviceRemoved(new DeviceDetection_EventArgs { Device = "Speakers" });
		Set(50, 0);
		Assert.Empty(m_events);
	}

	[Fact]
	public void SetMutesOrSetsVolumeThenUnmutesAndTheCallbackHearsIt()
	{
		Set(70, 0);
		Set(35, 1);
		// Set(70, 0) yields only "Speakers True", while Set(35, 1) yields the volume report
		// followed by the unmute.
		Assert.Equal(new[] { "Speakers True", "Speakers 35", "Speakers False" }, m_events);
	}
}
