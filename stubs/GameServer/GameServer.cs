// Stand-in for the game's servers (the hosts named in ServerTime, ServerControl and ActivityLogic):
// a small HTTP server on 127.0.0.1 that WWW reaches when GAME_SERVER names it. Requests are matched
// by the last segment of the path (the code's URLs carry prefixes like /1.6/ or /test/1.6_test/);
// the query is ignored but for redeem_gift's code; any other path is answered 404. Answers are
// text/plain UTF-8 bodies, built from the settings file (stubs/GameServer/settings.json) and the
// machine's clock.
//
// Times are written "yyyy-MM-dd HH:mm:ss" in the machine's local time (e.g. 2024-05-18 14:03:07):
// the consumers read them with DateTime.Parse (ActivityLogic.onSuccess, CurTime) and DateTime.TryParse
// (ALBERIXManager.HandleOnGetServerTimeSuccess), both under the current culture; this ISO-8601 form
// parses the same under every Gregorian-calendar culture, and having no zone it is read as local
// time, which ActivityLogic compares with DateTime.Now and with the weekly minutes of the day.
//
// GET .../servertime.php                 (ServerTime.RequestServerTime)
//   DATE:<now>                               e.g. DATE:2024-05-18 14:03:07
// GET .../manager_channel_name.php       (ServerControl.RequestServer, parsed by ServerInfo)
//   Info|<CHANNEL_ID>|<json>                 json = settings "manager_channel_name" as is: IDG, CHANNEL_ID,
//                                            CHANNEL_NAME, VERSION_CODE, ENABLE_UPDATE, URL_DOWNLOAD,
//                                            ENABLE_AD, SHIMING, ENABLE_SHARE, ENABLE_SECOND_IAP,
//                                            PAY_CHANNEL, YOUKE
// GET .../get_activity_info.php[?idg=<idg>&key=<secretKey>&channel_id=<channelID>]
//   (for ActivityLogic.FetchInfo; the parameters are accepted and not needed)
//   Info|<json>                              onSuccess reads _param.Split('|')[1], so the body is
//                                            exactly two fields and the json holds no '|':
//   {"SuperRole":[{"START_DATE":"<time>","FINISH_DATE":"<time>"},...],
//    "Weekly":[{"WEEKDAY_ID":<0=Sunday..6=Saturday>,"ACTIVITY_ID":<id>,"START_TIME":<minute of day>,
//               "FINISH_TIME":<minute of day, up to 1440>,"ACTIVITY_CONTENT":"COIN:<rate>;GEM:<rate>"},...],
//    "FlashAward":[{"START_TIME":"<time>","FINISH_TIME":"<time>","ACTIVITY_CONTENT":"COIN:<rate>;GEM:<rate>"},...],
//    "CurTime":"<now>"}
//   SuperRole, Weekly and FlashAward are copied from settings "get_activity_info" (each may also be
//   -1, "none", or "", "use the copy saved on the device", which throws when none is saved);
//   CurTime is the clock.
// GET .../redeem_gift.php?idg=<idg>&key=<secretKey>&cdk=<code>   (RedeemGiftTip, issue 7)
//   the code's award from settings "redeem_gift" {"CODE": "CHIPTYPE:COUNT;..."} (ChipType as int),
//   or "Error: invalid code" for a code not listed there.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using LitJson;

namespace GameServer
{
    public sealed class GameServer : IDisposable
    {
        const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        readonly HttpListener listener = new HttpListener();
        readonly JsonData settings;

        public string Url { get; }

        GameServer(JsonData settings, int port)
        {
            this.settings = settings;
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);
        }

        /// Serves on http://127.0.0.1:<port>/ (0: a free port) until Dispose.
        public static GameServer Start(string settingsFile, int port = 0)
        {
            var settings = JsonMapper.ToObject(File.ReadAllText(settingsFile));
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            return new GameServer(settings, port);
        }

        static GameServer shared;

        /// The process's one server, started from settingsFile on the first call.
        public static GameServer Shared(string settingsFile) => shared ??= Start(settingsFile);

        async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; } // closed by Dispose
                var response = context.Response;
                string body;
                try
                {
                    var path = context.Request.Url.AbsolutePath;
                    body = Answer(path.Substring(path.LastIndexOf('/') + 1), context.Request.QueryString["cdk"]);
                    if (body == null) { response.StatusCode = 404; body = "not found: " + path; }
                }
                catch (Exception e) { response.StatusCode = 500; body = e.ToString(); }
                var bytes = Encoding.UTF8.GetBytes(body);
                response.ContentType = "text/plain; charset=utf-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
        }

        string Answer(string name, string code)
        {
            var now = DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture);
            switch (name)
            {
                case "servertime.php":
                    return "DATE:" + now;
                case "manager_channel_name.php":
                    var info = settings["manager_channel_name"];
                    return "Info|" + info["CHANNEL_ID"] + "|" + info.ToJson();
                case "get_activity_info.php":
                    var activity = settings["get_activity_info"];
                    var answer = new JsonData();
                    answer["SuperRole"] = activity["SuperRole"];
                    answer["Weekly"] = activity["Weekly"];
                    answer["FlashAward"] = activity["FlashAward"];
                    answer["CurTime"] = now;
                    return "Info|" + answer.ToJson();
                case "redeem_gift.php":
                    var gifts = settings["redeem_gift"];
                    return code != null && gifts.ContainsKey(code) ? (string)gifts[code] : "Error: invalid code";
                default:
                    return null;
            }
        }

        public void Dispose() => listener.Close();
    }
}
