// Stand-in for the result types the phone's ad SDK bridge (Gravity.Platform.Android) reports.
// Codes as CalriTorProvider reads them: result 0 is success, 9 closed or skipped; status 9 is closed.
namespace Gravity.Platform.Android
{
    public class AdsOpenResult
    {
        public int result;
        public int status;
    }

    public class AdsStatusChanged
    {
        public int status;
    }

    public class RequestAdsAddGameCoinResult
    {
        public int result;
    }
}
