/*
 * Turns client requests into Lidgren messages sent to the game server over one NetClient. Every
 * request method follows the same steps. CreateMessage takes a message from the client, a ushort
 * message identifier is written first and any payload follows. SendMessage then passes the
 * finished message through MessageCodec and sends it ReliableOrdered. The server tells requests
 * apart by the leading identifier and must read payload fields in the order they are written here,
 * with AccountArgs, ReconnectArgs and other objects written whole through WriteObject.
 */
using Lidgren.Network;
using UnityEngine;

namespace Gravity.ShootArrow
{
    /// <summary>
    /// 服务端网络服务，用于处理于服务器的网络通信
    /// </summary>
    public class ServerNetworkServiceProxy : IServerNetworkService
    {
        /// <summary>
        /// One logger shared by all instances, named after this class.
        /// </summary>
        private static readonly ILogger logger = new UnityLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private NetClient client;

        /// <summary>
        /// Created from the same client in the constructor; SendMessage runs it on each message
        /// before sending.
        /// </summary>
        private MessageCodec messageEncoder;

        #region 账号协议生成
        /// <summary>
        /// 创建账号
        /// </summary>
        public void CreateAccount(AccountArgs args)
        {
            NetOutgoingMessage msg = CreateMessage();
            // Each request has its own fixed identifier, which must match the server's; the
            // AccountArgs object follows as the payload.
            msg.Write((ushort)3795);
            msg.WriteObject(args);
            // ReliableOrdered makes Lidgren resend lost messages and deliver them in send order,
            // so account requests keep their sequence.
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 登录游戏
        /// </summary>
        public void Login(AccountArgs args)
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)47378);
            msg.WriteObject(args);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 注销
        /// </summary>
        public void Logout()
        {
            NetOutgoingMessage msg = CreateMessage();
            // Logout carries no payload; the identifier alone is the whole request.
            msg.Write((ushort)56275);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 重新连接
        /// </summary>
        public void Reconnect(ReconnectArgs args)
        {
            NetOutgoingMessage msg = CreateMessage();
            // ReconnectArgs adds a login token to the account fields and is written as one object.
            msg.Write((ushort)50356);
            msg.WriteObject(args);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }
        #endregion

        #region 游戏协议生成
        /// <summary>
        /// 获取服务器的游戏版本
        /// </summary>
        public void GetServerVersion()
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)8152);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }
        #endregion

        #region 平台信息协议生成
        /// <summary>
        /// 设置用户名
        /// </summary>
        public void SetUsername(string username)
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)24157);
            // A single string follows the identifier; SetUserIcon, SetDeviceToken and RedeemGift
            // use the same layout.
            msg.Write(username);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 设置用户图标
        /// </summary>
        public void SetUserIcon(string icon)
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)36278);
            msg.Write(icon);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 设置玩家等级
        /// </summary>
        public void SetPlayerLevel(int level)
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)27444);
            // The level is written as a 32-bit int after the identifier.
            msg.Write(level);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 设置设备推送令牌
        /// </summary>
        public void SetDeviceToken(string deviceToken)
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)29208);
            msg.Write(deviceToken);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 设置平台信息
        /// </summary>
        public void SetPlatformInfo(PlatformInfo info)
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)5729);
            msg.WriteObject(info);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }
        #endregion

        #region 玩家数据协议生成
        /// <summary>
        /// 获取账户数据
        /// </summary>
        public void GetAccountData()
        {
            NetOutgoingMessage msg = CreateMessage();
            // Like GetGameStateData, GetMailboxData and GetSocialData, this request sends only its
            // identifier.
            msg.Write((ushort)49181);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 获取游戏状态数据
        /// </summary>
        public void GetGameStateData()
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)49799);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 获取邮件数据
        /// </summary>
        public void GetMailboxData()
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)16075);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 获取社交数据
        /// </summary>
        public void GetSocialData()
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)50008);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 阅读邮件
        /// </summary>
        public void ReadMail(int mailID)
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)38304);
            // The mail ID is an int; ClaimMailReward uses the same layout with its own message
            // identifier.
            msg.Write(mailID);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 领取邮件奖励
        /// </summary>
        public void ClaimMailReward(int mailID)
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)11975);
            msg.Write(mailID);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }
        #endregion

        #region 天梯综合赛协议生成
        /// <summary>
        /// 开始天梯综合赛
        /// </summary>
        public void StartLadderTournament()
        {
            // Ladder requests other than the leaderboard send only an identifier.
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)13395);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 获取天梯综合赛积分
        /// </summary>
        public void GetLadderRank()
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)35230);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 获取天梯综合赛排行榜
        /// </summary>
        public void GetLadderLeaderboard(LadderTournamentGroup group, long start, long end)
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)16623);
            // The enum is sent as its int value, then start and end as 64-bit longs, and the
            // server must read them in this order.
            msg.Write((int)group);
            msg.Write(start);
            msg.Write(end);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }
        #endregion

        #region 公告板协议生成
        /// <summary>
        /// 获取公告
        /// </summary>
        public void GetNoticeboard()
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)3955);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }
        #endregion

        #region 礼物码领取
        /// <summary>
        /// 兑换礼物码
        /// </summary>
        public void RedeemGift(string code)
        {
            NetOutgoingMessage msg = CreateMessage();
            // No check is made on the code here; it goes to the server exactly as passed.
            msg.Write((ushort)5964);
            msg.Write(code);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }
        #endregion

        #region 服务邮件生成协议
        /// <summary>
        /// 发送邮件
        /// </summary>
        public void SendServiceMail(ServiceMailMessage mail)
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)11426);
            // The whole ServiceMailMessage object is written after the identifier.
            msg.WriteObject(mail);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }
        #endregion

        #region 弹窗生成协议
        /// <summary>
        /// 获取弹窗
        /// </summary>
        public void GetPopup()
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)54145);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }
        #endregion

        #region 通用文档生成协议
        /// <summary>
        /// 下载文档
        /// </summary>
        public void DownloadCloudDocument()
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)1810);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 上传文档
        /// </summary>
        public void UploadCloudDocument(CloudDocumentPackage package)
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)16464);
            // Upload sends a full CloudDocumentPackage, SyncCloudDocument sends a
            // CloudPatchPackage, and download sends no payload at all.
            msg.WriteObject(package);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }

        /// <summary>
        /// 同步文档
        /// </summary>
        public void SyncCloudDocument(CloudPatchPackage args)
        {
            NetOutgoingMessage msg = CreateMessage();
            msg.Write((ushort)2737);
            msg.WriteObject(args);
            SendMessage(msg, NetDeliveryMethod.ReliableOrdered);
        }
        #endregion

        /// <summary>
        /// Keeps the client for all later calls; the codec is bound to the same client.
        /// </summary>
        public ServerNetworkServiceProxy(NetClient client)
        {
            this.client = client;
            this.messageEncoder = new MessageCodec(client);
        }

        /// <summary>
        /// Each request method takes a fresh outgoing message from the client on every call.
        /// </summary>
        public NetOutgoingMessage CreateMessage()
        {
            return client.CreateMessage();
        }

        /// <summary>
        /// Public, so other code can send its own messages through the same encoding step. The
        /// NetSendResult is returned to the caller, though the request methods above ignore it.
        /// </summary>
        public NetSendResult SendMessage(NetOutgoingMessage msg, NetDeliveryMethod method)
        {
            // Encoding runs on the finished message, so every field must be written before this
            // call.
            messageEncoder.EncodeMessage(msg);
            return client.SendMessage(msg, method);
        }
    }

    /// <summary>
    /// 账号信息
    /// </summary>
    public class AccountArgs
    {
        /// <summary>
        /// 账号类型
        /// </summary>
        public LoginType loginType;
        /// <summary>
        /// 设备唯一码
        /// </summary>
        public string deviceID;
        /// <summary>
        /// 账号名
        /// </summary>
        public string accountID;
        /// <summary>
        /// 账号密码
        /// </summary>
        public string accountPassword;
    }

    /// <summary>
    /// Payload for Reconnect: the loginType, device and account fields of AccountArgs plus
    /// loginToken.
    /// </summary>
    public class ReconnectArgs
    {
        /// <summary>
        /// 账号类型
        /// </summary>
        public LoginType loginType;
        /// <summary>
        /// 重连口令
        /// </summary>
        public string loginToken;
        /// <summary>
        /// 设备唯一码
        /// </summary>
        public string deviceID;
        /// <summary>
        /// 账号名
        /// </summary>
        public string accountID;
        /// <summary>
        /// 账号密码
        /// </summary>
        public string accountPassword;
    }

    /// <summary>
    /// 登录信息
    /// </summary>
    public class LoginReplyMessage
    {
        /// <summary>
        /// 客户端重连口令
        /// </summary>
        public string loginToken;
    }
}
