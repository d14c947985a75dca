/*
 * Holds connection and retry options. The constructor applies defaults, so a new instance is
 * usable without further setup.
 */
using System;
using FtpTransferCore.FtpComponentContract.Enums;
using TransferProfiles;

namespace OldDataImporter.Calvefen5XAndOlderDataImporter
{
	/// <summary>
	/// * domain class
	/// </summary>
	public class GeneralConnectionSettings
	{
		public NumberOfTransferChannels NoOfTransferChannels { get; set; }
		public Int16 RetryCount { get; set; }
		public Int16 RetryDelay { get; set; }
		public Int32 ServerResponseTimeout { get; set; }
		public Int32 KeepAliveInterval { get; set; }
		public bool IsKeepAliveEnabled { get; set; }
		public KeepAliveCommands KeepAliveCommand { get; set; }

		public GeneralConnectionSettings()
		{
			SetDefaultValues();
		}

		void SetDefaultValues()
		{
			// Defaults are two transfer channels, 3 retries with delay 30, keep-alive enabled and
			// sending NOOP at interval 25, and a server response timeout of 2.
			NoOfTransferChannels = NumberOfTransferChannels.Two;
			RetryCount = 3;
			RetryDelay = 30;
			KeepAliveInterval = 25;
			KeepAliveCommand = KeepAliveCommands.NOOP;
			ServerResponseTimeout = 2;
			IsKeepAliveEnabled = true;
		}

	}
}
