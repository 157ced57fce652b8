// Stand-ins for the host's contract and common assemblies, which are not published: called members only.
using System;
using System.Runtime.InteropServices;
using Common.DeviceDetection;
using Common.Internal;
using SimpleInjector;

namespace SimpleInjector.Packaging
{
	public interface IPackage
	{
		void RegisterServices(Container container);
	}
}

namespace Contract.Audio.SpeakerVolumeGameLib
{
	public class SpeakerVolumeGame
	{
		public string Device;
		public uint Value;
		public int State;
	}

	public interface IDeviceFeatureResolver<T>
	{
		int Id { get; set; }
		void DeviceAdded(DeviceDetection_EventArgs args);
		void DeviceRemoved(DeviceDetection_EventArgs args);
		bool Add(ref T rpItem);
		bool Delete(T pItem);
		bool Set(T pItem);
	}
}

namespace Common.DeviceDetection
{
	public class DeviceDetection_EventArgs : EventArgs
	{
		public string Device;
	}
}

namespace Common.DeviceCallbacks
{
	public unsafe interface IAudioVolumeCallback
	{
		void SpeakerVolumeGame(char* name, int volume);
		void SpeakerMuteGame(char* name, bool muted);
	}
}

namespace ValdeNia_ManagedCommon
{
	public unsafe class CDeviceInstM : IDisposable
	{
		private sDeviceInst* m_pDevInst;

		public CDeviceInstM(string device)
		{
			m_pDevInst = (sDeviceInst*)Marshal.AllocHGlobal(sizeof(sDeviceInst));
			m_pDevInst->FriendlyName = (char*)Marshal.StringToHGlobalUni(device);
		}

		public void* DeviceInst()
		{
			return m_pDevInst;
		}

		public void Dispose()
		{
			Marshal.FreeHGlobal((IntPtr)m_pDevInst->FriendlyName);
			Marshal.FreeHGlobal((IntPtr)m_pDevInst);
		}
	}
}
