/*
 * Connects device events and volume requests to a native speaker-volume feature. Device arrivals
 * and removals are passed on as native device instances, and Set applies volume and mute. A native
 * callback registered at construction reports volume and mute changes to the injected callback.
 * Add and Delete return false without acting.
 */
using System;
using Common.DeviceCallbacks;
using Common.DeviceDetection;
using Common.Internal;
using Contract.Audio.SpeakerVolumeGameLib;
using SimpleInjector;
using SimpleInjector.Advanced;
using ValdeNia_ManagedCommon;

namespace Resolver
{
	public class GameVolResolver : IDeviceFeatureResolver<SpeakerVolumeGame>, IDisposable
	{
		private int m_id;

		private IAudioVolumeCallback m_pIWsCb;

		public unsafe GameVolResolver(IAudioVolumeCallback pIWsCb)
		{
			m_pIWsCb = pIWsCb;
			// Hands this instance's handler to the native feature, so native events reach
			// m_pIWsCb.
			NativeMethods.Feature_RegisterCallback(SpkrVolCallbackFn);
		}

		private void ReleaseManaged()
		{
		}

		public virtual unsafe void DeviceAdded(DeviceDetection_EventArgs args)
		{
			// The wrapper supplies a native device instance and is disposed once the native call
			// returns.
			using (CDeviceInstM cDeviceInstM = new CDeviceInstM(args.Device))
			{
				NativeMethods.Feature_AddDevice((sDeviceInst*)cDeviceInstM.DeviceInst());
			}
		}

		public virtual unsafe void DeviceRemoved(DeviceDetection_EventArgs args)
		{
			using (CDeviceInstM cDeviceInstM = new CDeviceInstM(args.Device))
			{
				NativeMethods.Feature_RemoveDevice((sDeviceInst*)cDeviceInstM.DeviceInst());
			}
		}

		public virtual int Id
		{
			get
			{
				return m_id;
			}
			set
			{
				m_id = value;
			}
		}

		public virtual bool Add(ref SpeakerVolumeGame rpItem)
		{
			return false;
		}

		public virtual bool Delete(SpeakerVolumeGame pItem)
		{
			return false;
		}

		public virtual unsafe bool Set(SpeakerVolumeGame pItem)
		{
			using (CDeviceInstM cDeviceInstM = new CDeviceInstM(pItem.Device))
			{
				// State 0 means mute.
				bool mute = pItem.State == 0;
				// Volume is written only when unmuting. For example, State 1 with Value 40 sets
				// volume 40 and then clears mute, while State 0 only sets mute.
				if (!mute)
				{
					NativeMethods.AudSpeaker_SetVolume((sDeviceInst*)cDeviceInstM.DeviceInst(), (int)pItem.Value, eWinAudioEP.Speaker);
				}
				NativeMethods.AudSpeaker_SetMute((sDeviceInst*)cDeviceInstM.DeviceInst(), mute, eWinAudioEP.Speaker);
			}
			return true;
		}

		private unsafe void SpkrVolCallbackFn(sDeviceInst* pDevInst, eFTCbEvent CbEvt, void* pData)
		{
			IAudioVolumeCallback iAudioVolumeCallback = m_pIWsCb;
			// Both checks come before FriendlyName is read through pDevInst.
			if (iAudioVolumeCallback == null || pDevInst == null)
			{
				return;
			}
			if (CbEvt == eFTCbEvent.SpeakerVolume)
			{
				if (pData != null)
				{
					// For volume events pData holds an int level; for mute events it holds a byte,
					// where nonzero means muted.
					iAudioVolumeCallback.SpeakerVolumeGame(pDevInst->FriendlyName, *(int*)pData);
				}
			}
			else if (CbEvt == eFTCbEvent.SpeakerMute && pData != null)
			{
				iAudioVolumeCallback.SpeakerMuteGame(pDevInst->FriendlyName, *(byte*)pData != 0);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
