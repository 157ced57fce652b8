// Stand-in for the native audio layer, a device: reports each set on an added device to the callback.
using System.Collections.Generic;

namespace Common.Internal
{
	public unsafe struct sDeviceInst
	{
		public char* FriendlyName;
	}

	public enum eWinAudioEP
	{
		Speaker
	}

	public enum eFTCbEvent
	{
		SpeakerVolume,
		SpeakerMute
	}

	public unsafe delegate void FeatureCallback(sDeviceInst* pDevInst, eFTCbEvent CbEvt, void* pData);

	public static unsafe class NativeMethods
	{
		private static HashSet<string> m_devices = new HashSet<string>();

		private static FeatureCallback m_callback;

		public static void Feature_Init()
		{
			m_devices.Clear();
		}

		public static void Feature_DeInit()
		{
			m_devices.Clear();
			m_callback = null;
		}

		public static void Feature_RegisterCallback(FeatureCallback callback)
		{
			m_callback = callback;
		}

		public static void Feature_AddDevice(sDeviceInst* pDevInst)
		{
			m_devices.Add(new string(pDevInst->FriendlyName));
		}

		public static void Feature_RemoveDevice(sDeviceInst* pDevInst)
		{
			m_devices.Remove(new string(pDevInst->FriendlyName));
		}

		public static void AudSpeaker_SetVolume(sDeviceInst* pDevInst, int volume, eWinAudioEP endpoint)
		{
			Report(pDevInst, eFTCbEvent.SpeakerVolume, &volume);
		}

		public static void AudSpeaker_SetMute(sDeviceInst* pDevInst, bool mute, eWinAudioEP endpoint)
		{
			byte muted = mute ? (byte)1 : (byte)0;
			Report(pDevInst, eFTCbEvent.SpeakerMute, &muted);
		}

		private static void Report(sDeviceInst* pDevInst, eFTCbEvent CbEvt, void* pData)
		{
			if (m_devices.Contains(new string(pDevInst->FriendlyName)))
			{
				m_callback?.Invoke(pDevInst, CbEvt, pData);
			}
		}
	}
}
