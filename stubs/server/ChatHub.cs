// Stand-in for the insurer's call-centre chat: the member's WebSocket at /HaloCallCentre/mobilechatendpoint/M{memberId}
// (the protocol DorvoRix's ChatMessageWsClientViewModel speaks), the agent's side over HTTP (/callcentre/...),
// and the chat history routes (IGatewayAPI's, and IChatAPI's).
//
// Frames to the member are JSON {"command":"sendChatToUser","message":...,"sentFromID":...,"sentFromName":...,"sentTo":memberId}:
//   waiting notice  "Waiting for call centre agent to respond--;--<sessionId>--;--<text>"  sentFromID "0"
//   agent message   "<sessionId>--;--<text>"                                               sentFromID agent id
//   keep-alive      "<sessionId>--;--" (shown as nothing)                                  sentFromID agent id or "0"
// Frames from the member: {"command":"memberChatRequest","message":{"lat","lng"},...} opens (or resumes) the
// member's session; {"command":"sendChatToAgent","message":"<sessionId>--;--<text>",...} is a member message.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

namespace DorvoRix.Server
{
    public class ChatHub
    {
        public const string Separator = "--;--";
        public const string WaitingNotice = "Waiting for call centre agent to respond";

        private static readonly JsonSerializerOptions FrameJson = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private class Connection
        {
            public WebSocket Socket;
            public readonly SemaphoreSlim SendLock = new(1, 1);
        }

        private readonly ServerState state;
        private readonly ConcurrentDictionary<int, List<Connection>> connections = new();

        public ChatHub(ServerState state)
        {
            this.state = state;
            state.AgentMessagePosted += (session, message) => _ = DeliverPendingAsync(session);
            state.ChatEnded += session => _ = SendAsync(session.MemberId, AgentFrame(session, "This chat has been closed by the call centre. Thank you for contacting us."));
        }

        /// <summary>How many sockets a member has open.</summary>
        public int ConnectionCount(int memberId) => connections.TryGetValue(memberId, out var list) ? list.Count : 0;

        public static void Map(WebApplication app)
        {
            app.Map("/HaloCallCentre/mobilechatendpoint/M{memberId:int}", async (HttpContext context, int memberId, ServerState state, ChatHub hub, IHostApplicationLifetime lifetime) =>
            {
                if (!context.WebSockets.IsWebSocketRequest)
                {
                    context.Response.StatusCode = 400;
                    await context.Response.WriteAsync("WebSocket requests only.");
                    return;
                }
                if (state.FindMember(memberId) == null)
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                using var socket = await context.WebSockets.AcceptWebSocketAsync();
                // A server that stops closes its chat sockets rather than waiting for the members to hang up.
                using var ended = CancellationTokenSource.CreateLinkedTokenSource(context.RequestAborted, lifetime.ApplicationStopping);
                await hub.RunAsync(memberId, socket, ended.Token);
            });

            // The call centre's agent: the member's open sessions and messages, a reply, the end of a session.
            app.MapGet("/callcentre/chats", (ServerState state) =>
                Results.Json(state.ChatSessions.Where(s => s.IsOpen).Select(SessionJson)));

            app.MapGet("/callcentre/chats/{memberId}", (int memberId, ServerState state) =>
            {
                var session = state.OpenSessionOf(memberId) ?? state.ChatSessions.LastOrDefault(s => s.MemberId == memberId);
                return session == null ? Results.Text($"Member {memberId} has no chat.", statusCode: 404) : Results.Json(SessionJson(session));
            });

            // {"message": "...", "agentId": "7", "agentName": "..."} (agent optional), or the message as plain text.
            app.MapPost("/callcentre/chats/{memberId}/reply", async (HttpRequest request, int memberId, ServerState state) =>
            {
                using var reader = new StreamReader(request.Body);
                var raw = await reader.ReadToEndAsync();
                var json = Body.Parse(raw);
                var body = new Body(json);
                var text = json != null ? body.Str("message") : raw;
                if (string.IsNullOrWhiteSpace(text)) return Results.Text("The message is empty.", statusCode: 400);
                if (text.Contains(Separator)) return Results.Text($"The message may not contain '{Separator}'.", statusCode: 400);
                var message = state.AgentReply(memberId, text.Trim(), body.Str("agentId"), body.Str("agentName"));
                if (message == null) return Results.Text($"Member {memberId} has no open chat.", statusCode: 404);
                return Results.Json(MessageJson(message));
            });

            app.MapPost("/callcentre/chats/{memberId}/end", (int memberId, ServerState state) =>
            {
                var session = state.EndChat(memberId);
                return session == null ? Results.Text($"Member {memberId} has no open chat.", statusCode: 404) : Results.Json(SessionJson(session));
            });

            // ChatHistoryRequestModel {memberID, dependantID} -> ChatHistoryDTO {chatList: [...]}
            async Task<IResult> History(HttpRequest request, ServerState state)
            {
                if (request.Path.StartsWithSegments("/api") && !ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var body = await Body.ReadAsync(request);
                int.TryParse(body.Str("memberID"), out var memberId);
                int.TryParse(body.Str("dependantID"), out var dependantId);
                return HistoryOf(state, memberId != 0 ? memberId : dependantId);
            }

            // ChatHistoryDetailRequestModel {requestID} -> ChatHistoryDetailDTO {messages: [...]}
            async Task<IResult> Detail(HttpRequest request, ServerState state)
            {
                if (request.Path.StartsWithSegments("/api") && !ServerHost.Authorised(request)) return ServerHost.Unauthorised();
                var body = await Body.ReadAsync(request);
                int.TryParse(body.Str("requestID"), out var id);
                var session = state.FindSession(id);
                var messages = session == null || session.IsOpen ? new List<ChatMessage>() : session.Messages.ToList();
                return Results.Json(new
                {
                    messages = messages.Select(m => new
                    {
                        message = m.Text,
                        messageType = m.Type,
                        messageSentAt = m.SentAt.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                    }),
                });
            }

            app.MapPost("/api/HaloAPI/ChatHistory", History);
            app.MapPost("/api/HaloAPI/ChatHistoryDetail", Detail);
            app.MapPost("/Chat/GetChatHistory", History);
            app.MapPost("/Chat/GetChatHistoryDetail", Detail);
            app.MapGet("/BelviDorPanicAPI/getMobileGetChatHistory/{memberId}", (int memberId, ServerState state) => HistoryOf(state, memberId));
            app.MapPost("/HaloMobile/MobileAJAXServer", Detail);
        }

        private static IResult HistoryOf(ServerState state, int personId) => Results.Json(new
        {
            chatList = state.EndedSessionsOf(personId).Select(s => new
            {
                haloChatRequestID = s.Id.ToString(CultureInfo.InvariantCulture),
                dateString = s.StartedAt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                timeString = s.StartedAt.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
                agentName = s.AgentName ?? "",
            }),
        });

        private static object SessionJson(ChatSession s) => new
        {
            sessionId = s.Id,
            memberId = s.MemberId,
            memberMobile = s.MemberMobile,
            lat = s.Lat,
            lng = s.Lng,
            startedAt = s.StartedAt,
            endedAt = s.EndedAt,
            agentId = s.AgentId,
            agentName = s.AgentName,
            messages = s.Messages.ToList().Select(MessageJson),
        };

        private static object MessageJson(ChatMessage m) => new { type = m.Type, text = m.Text, sentAt = m.SentAt, senderId = m.SenderId, senderName = m.SenderName, delivered = m.Delivered };

        private async Task RunAsync(int memberId, WebSocket socket, CancellationToken aborted)
        {
            var connection = new Connection { Socket = socket };
            var list = connections.GetOrAdd(memberId, _ => new List<Connection>());
            lock (list) list.Add(connection);
            Console.WriteLine($"chat M{memberId}: connected");
            using var stop = CancellationTokenSource.CreateLinkedTokenSource(aborted);
            var keepAlive = KeepAliveAsync(memberId, connection, stop.Token);
            var open = state.OpenSessionOf(memberId);
            if (open != null) await DeliverPendingAsync(open);
            try
            {
                var buffer = new byte[8192];
                var frame = new MemoryStream();
                while (socket.State == WebSocketState.Open)
                {
                    var result = await socket.ReceiveAsync(buffer, stop.Token);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        break;
                    }
                    frame.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage) continue;
                    var text = Encoding.UTF8.GetString(frame.ToArray());
                    frame.SetLength(0);
                    await HandleFrameAsync(memberId, connection, text);
                }
            }
            catch (Exception e) when (e is WebSocketException || e is OperationCanceledException)
            {
            }
            finally
            {
                stop.Cancel();
                lock (list) list.Remove(connection);
                Console.WriteLine($"chat M{memberId}: disconnected");
            }
            await keepAlive;
        }

        private async Task HandleFrameAsync(int memberId, Connection connection, string text)
        {
            var json = Body.Parse(text);
            if (json == null)
            {
                Console.WriteLine($"chat M{memberId}: not a JSON object, ignored: {text}");
                return;
            }
            var frame = new Body(json);
            var command = frame.Str("command");
            if (command == "memberChatRequest")
            {
                var where = frame.Obj("message");
                var session = state.OpenChat(memberId, frame.Str("sentFromName"), where.Str("lat"), where.Str("lng"));
                Console.WriteLine($"chat M{memberId}: chat request, session {session.Id}");
                await SendAsync(connection, Frame($"{WaitingNotice}{Separator}{session.Id}{Separator}Your request has been received. An agent will reply shortly.", "0", "Call centre", memberId));
                await DeliverPendingAsync(session);
            }
            else if (command == "sendChatToAgent")
            {
                var message = frame.Str("message") ?? "";
                var cut = message.IndexOf(Separator, StringComparison.Ordinal);
                int.TryParse(cut > 0 ? message.Substring(0, cut) : "", out var sessionId);
                var body = cut > 0 ? message.Substring(cut + Separator.Length) : message;
                var stored = state.MemberMessage(memberId, sessionId, body, frame.Str("sentFromName"));
                if (stored != null)
                {
                    Console.WriteLine($"chat M{memberId} -> agent (session {sessionId}): {body}");
                    return;
                }
                var session = state.FindSession(sessionId);
                Console.WriteLine($"chat M{memberId}: message for session {sessionId}, which is not open: {body}");
                if (session != null && session.MemberId == memberId)
                    await SendAsync(connection, AgentFrame(session, "This chat has been closed. Please start a new chat."));
            }
            else
            {
                Console.WriteLine($"chat M{memberId}: unknown command '{command}' ignored");
            }
        }

        /// <summary>Sends the session's undelivered agent messages to the member's sockets, if any is open.</summary>
        private async Task DeliverPendingAsync(ChatSession session)
        {
            if (ConnectionCount(session.MemberId) == 0) return;
            foreach (var message in state.TakeUndelivered(session))
            {
                Console.WriteLine($"chat M{session.MemberId} <- agent {message.SenderName} (session {session.Id}): {message.Text}");
                await SendAsync(session.MemberId, Frame($"{session.Id}{Separator}{message.Text}", session.AgentId, message.SenderName, session.MemberId));
            }
        }

        private async Task KeepAliveAsync(int memberId, Connection connection, CancellationToken stop)
        {
            try
            {
                while (!stop.IsCancellationRequested)
                {
                    await Task.Delay(state.ChatKeepAliveInterval, stop);
                    var session = state.OpenSessionOf(memberId);
                    if (session != null)
                        await SendAsync(connection, Frame($"{session.Id}{Separator}", session.AgentId ?? "0", session.AgentName ?? "", memberId));
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private static string AgentFrame(ChatSession session, string text) =>
            Frame($"{session.Id}{Separator}{text}", session.AgentId ?? "0", session.AgentName ?? "Call centre", session.MemberId);

        private static string Frame(string message, string fromId, string fromName, int memberId) =>
            JsonSerializer.Serialize(new Dictionary<string, string>
            {
                ["command"] = "sendChatToUser",
                ["message"] = message,
                ["sentFromID"] = fromId,
                ["sentFromName"] = fromName,
                ["sentTo"] = memberId.ToString(CultureInfo.InvariantCulture),
            }, FrameJson);

        private async Task SendAsync(int memberId, string frame)
        {
            if (!connections.TryGetValue(memberId, out var list)) return;
            Connection[] targets;
            lock (list) targets = list.ToArray();
            foreach (var connection in targets)
                await SendAsync(connection, frame);
        }

        private static async Task SendAsync(Connection connection, string frame)
        {
            await connection.SendLock.WaitAsync();
            try
            {
                if (connection.Socket.State == WebSocketState.Open)
                    await connection.Socket.SendAsync(Encoding.UTF8.GetBytes(frame), WebSocketMessageType.Text, true, CancellationToken.None);
            }
            catch (WebSocketException)
            {
            }
            finally
            {
                connection.SendLock.Release();
            }
        }
    }
}
