/*
 * Declares client handlers for server messages, one for each ClientNetworkServiceMsgType member of
 * the same name. Reply methods receive a result enum, and some also receive extra data such as the
 * login reply, a mail ID or a cloud document package. The account, game state, mailbox and social
 * Push methods receive a raw NetBuffer, while PushSystemEvent receives a SystemEventMessage.
 */
using Lidgren.Network;

namespace Gravity.ShootArrow
{
    public interface IClientNetworkService
    {
        void ReplyCreateAccount(AccountResult result);

        void ReplyLogin(LoginResult result, LoginReplyMessage reply);

        void ReplyLogout(LoginResult result);

        void ReplyReconnect(LoginResult result);

        void ReplyGetServerVersion(int versionCode);

        void ReplySetUsername(AccountResult result);

        void ReplySetUserIcon(AccountResult result);

        void ReplySetPlayerLevel(GameStateResult result);

        void ReplySetDeviceToken(AccountResult result);

        void ReplySetPlatformInfo(AccountResult result);

        void PushAccountData(NetBuffer buffer);

        void PushGameStateData(NetBuffer buffer);

        void PushMailboxData(NetBuffer buffer);

        void PushSocialData(NetBuffer buffer);

        void PushSystemEvent(SystemEventMessage msg);

        void ReplyReadMail(MailResult result, int mailID);

        void ReplySendServiceMail(ServiceMailResult result);

        void ReplyDownloadCloudDocument(CloudStorageResult result, CloudDocumentPackage package);

        void ReplyUploadCloudDocument(CloudStorageResult result);

        void ReplySyncCloudDocument(CloudStorageResult result);
    }
}
