// Part of the stand-in for the phone vendor's mobile-device driver library (see MobileDevice.cs):
// the library's result codes.
namespace IOSConnection
{
	public enum ErrorCode
	{
		Success = 0,
		UndefinedError,
		PairingDialogResponsePending,
		UserDeniedPairing,
		PasswordProtected,
		DeviceLocked,
		SessionInvalidated,
		ReadError,
		WriteError,
		NotConnected,
		PairingProhibited,
		PairingNotTrusted,
		MissingPairRecord,
		TimeOut,
		MuxError,
	}
}
