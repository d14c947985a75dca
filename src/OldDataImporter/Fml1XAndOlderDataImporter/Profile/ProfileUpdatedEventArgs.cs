/*
 * Event data that names which profile property changed; the value is set in the constructor and
 * can't be changed from outside.
 */
using System;
using System.Runtime.CompilerServices;

namespace OldDataImporter.Fml1XAndOlderDataImporter.Profile
{
	public class ProfileUpdatedEventArgs : EventArgs
	{
		public UpdatedProfileProperty UpdatedProfileProperty { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProfileUpdatedEventArgs(UpdatedProfileProperty updatedProfileProperty)
		{
			UpdatedProfileProperty = updatedProfileProperty;
		}
	}
}
