/*
 * Declares the account, profile, mail, ladder, notice, gift and cloud-document requests; every
 * method is void, so a caller never learns an outcome from the call itself.
 */
namespace Gravity.ShootArrow
{
    /// <summary>
    /// The account, mail, ladder and cloud requests, sent by ServerNetworkServiceProxy; replies
    /// come back as ClientNetworkServiceMsgType messages.
    /// </summary>
    public interface IServerNetworkService
    {
        /// <summary>
        /// CreateAccount and Login take the same AccountArgs shape; Reconnect has its own
        /// ReconnectArgs.
        /// </summary>
        void CreateAccount(AccountArgs args);

        void Login(AccountArgs args);

        void Logout();

        void Reconnect(ReconnectArgs args);

        void GetServerVersion();

        void SetUsername(string username);

        void SetUserIcon(string icon);

        void SetPlayerLevel(int level);

        void SetDeviceToken(string deviceToken);

        void SetPlatformInfo(PlatformInfo info);

        void GetAccountData();

        void GetGameStateData();

        void GetMailboxData();

        void GetSocialData();

        void ReadMail(int mailID);

        void ClaimMailReward(int mailID);

        void StartLadderTournament();

        void GetLadderRank();

        /// <summary>
        /// group picks the Bronze, Silver or Gold board, and start and end, both long, narrow the
        /// request within it.
        /// </summary>
        void GetLadderLeaderboard(LadderTournamentGroup group, long start, long end);

        void GetNoticeboard();

        void RedeemGift(string code);

        void SendServiceMail(ServiceMailMessage mail);

        void GetPopup();

        void DownloadCloudDocument();

        void UploadCloudDocument(CloudDocumentPackage package);

        /// <summary>
        /// Sync takes a CloudPatchPackage, unlike the CloudDocumentPackage that Upload sends.
        /// </summary>
        void SyncCloudDocument(CloudPatchPackage args);
    }
}
