/*
 * Adds one singleton GameVolResolver to the container's collection of speaker-volume resolvers;
 * constructing the package initializes the native feature and disposing it de-initializes it.
 */
using System;
using Contract.Audio.SpeakerVolumeGameLib;
using SimpleInjector;
using SimpleInjector.Advanced;
using SimpleInjector.Packaging;
using Common.Internal;

namespace Resolver
{
	public class CAudioSpeakerGamePackage : IPackage, IDisposable
	{

		public CAudioSpeakerGamePackage()
		{
			NativeMethods.Feature_Init();
		}

		private void ReleaseFeature()
		{
			NativeMethods.Feature_DeInit();
		}

		public virtual void RegisterServices(Container container)
		{
			// Appending rather than registering lets other packages contribute resolvers for the
			// same service type.
			container.AppendToCollection(typeof(IDeviceFeatureResolver<SpeakerVolumeGame>), Lifestyle.Singleton.CreateRegistration<GameVolResolver>(container));
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				NativeMethods.Feature_DeInit();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
