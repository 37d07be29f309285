using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using DorvoRix.Models.Chat;
using ChatHub = DorvoRix.Server.ChatHub;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DorvoRix.Tests
{
    public class ChatTests
    {
        /// <summary>
        /// This is longer than AppSession's own wait, because messages go through the server and
        /// back.
        /// </summary>
        static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);

        [Fact]
        public void LiveChatShowsTheAgentsReplyAndTheMembersMessageReachesTheAgent()
        {
            using (var app = new AppSession())
            {
                OpenChatMenu(app);
                app.Tap("Live Chat");
                app.See("Waiting for MELTEDOR agent to respond");

                app.State.AgentReply(1001, "Hello Thabo, how can I help?");
                // True in the tuple means the bubble is aligned to the start, which is the call
                // centre's side.
                Assert.True(Phone.RunUntil(() => Bubbles().Contains(("Hello Thabo, how can I help?", true)), Patience), Phone.Text);

                app.Type("MessageEntry", "My car won't start.");
                app.Tap("SendButton");
                Assert.True(Phone.RunUntil(() => Bubbles().Contains(("My car won't start.", false)), Patience), Phone.Text);
                // The sent message must also be stored on the server, as a message of type "M"
                // with the same text.
                Assert.True(Phone.RunUntil(() => app.State.ChatMessagesOf(1001).Any(m => m.Type == "M" && m.Text == "My car won't start."), Patience));
            }
        }

        [Fact]
        public void LeavingTheLiveChatHangsUpAndOpeningItAgainStillShowsTheAgentsReply()
        {
            using (var app = new AppSession())
            {
                // The hub is resolved from the server's services so that its connections for 1001
                // can be counted.
                var hub = app.Server.Services.GetRequiredService<ChatHub>();
                OpenChatMenu(app);
                app.Tap("Live Chat");
                app.See("Waiting for MELTEDOR agent to respond");

                app.Tap("Chat");
                app.See("Chat History");
                // Tapping the Chat tab leaves the live chat, and its hub connection must close.
                Assert.True(Phone.RunUntil(() => hub.ConnectionCount(1001) == 0, Patience), "the left chat still holds its connection");

                app.Tap("Live Chat");
                app.See("Waiting for MELTEDOR agent to respond");
                app.State.AgentReply(1001, "Hello Thabo, how can I help?");
                Assert.True(Phone.RunUntil(() => Bubbles().Contains(("Hello Thabo, how can I help?", true)), Patience), Phone.Text);
                // Reopening must leave exactly one connection, not the new one plus an old one.
                Assert.Equal(1, hub.ConnectionCount(1001));
            }
        }

        [Fact]
        public void TheLiveChatOpensAtOnceWhileTheCallCentreIsSlowToAnswer()
        {
            using (var app = new AppSession())
            {
                OpenChatMenu(app);
                // The server is stopped first so that the listener below can take its port.
                app.StopServer();
                // The call centre takes the connection and answers nothing for ten seconds.
                var slow = new TcpListener(IPAddress.Loopback, 5080);
                slow.Start();
                // Accepts one connection and holds it for ten seconds without sending anything.
                var holding = Task.Run(async () =>
                {
                    using (await slow.AcceptTcpClientAsync())
                        await Task.Delay(TimeSpan.FromSeconds(10));
                });

                var watch = Stopwatch.StartNew();
                app.Tap("Live Chat");
                // Seeing Send means the chat page is open even though the connection has had no
                // answer.
                app.See("Send");
                var opening = watch.Elapsed;
                // The listener is stopped only after the held connection has ended, or after the
                // wait runs out.
                holding.Wait(Patience);
                slow.Stop();
                // Two seconds is well under the ten-second hold, so the page must have opened
                // without waiting on the connection.
                Assert.True(opening < TimeSpan.FromSeconds(2), $"the chat took {opening} to open");
                // Leaves the live chat before the session is disposed.
                app.Tap("Chat");
            }
        }

        [Fact]
        public void AFinishedChatShowsInTheHistoryAndItsMessagesOnTheTranscript()
        {
            using (var app = new AppSession())
            {
                OpenChatMenu(app);
                app.Tap("Chat History");
                app.See("Nomsa Dlamini");
                app.See("Thank you!");
                // The expected time is formatted with DateTime.ToString, so it follows the culture
                // the test runs under.
                app.See(new DateTime(2024, 5, 1, 14, 30, 0).ToString());

                app.Tap("Nomsa Dlamini");
                app.See("Chat history");
                // The bubbles are read only once all three messages have loaded.
                Assert.True(Phone.RunUntil(() => Bubbles().Length == 3, Patience), Phone.Text);
                // Order and side must match: the member, then the call centre, then the member
                // again; the middle message holds a line break.
                Assert.Equal(new[]
                {
                    ("Hi, my car won't start at the shopping centre.", false),
                    ("Hello Thabo, I'm sorry to hear that." + Environment.NewLine + "A roadside assistant is on the way, about 25 minutes.", true),
                    ("Thank you!", false),
                }, Bubbles());
            }
        }

        /// <summary>
        /// Logs in, opens the Chat tab and waits until the Live Chat option is shown.
        /// </summary>
        static void OpenChatMenu(AppSession app)
        {
            app.LogIn();
            app.Tap("Chat");
            app.See("Live Chat");
        }

        /// <summary>The chat bubbles on the page: each message, and whether it sits on the call centre's side (left).</summary>
        static (string Text, bool FromCallCentre)[] Bubbles() =>
            ((SfListView)AppSession.Find("MessageList")).Children.Cast<ContentView>()
                .Select(row => (((ChatMessage)row.BindingContext).Message, row.Content.HorizontalOptions.Alignment == LayoutAlignment.Start))
                .ToArray();
    }
}
