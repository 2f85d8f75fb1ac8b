/*
 * Feeds server messages into the app and checks the cached quotes, positions and history they
 * change. Message builds a frame by hand: the token, then "!", then each field encoded from UTF-8
 * to Base64 and joined by ";", then "@". Session gives an unconnected ClientSession set up as a
 * logged-in one would be, and GenerateServerMessage receives one or more frames run together.
 * Tests set the static Cache lists and subscribe to MessagingCenter directly, so they sit in the
 * "Phone" collection and unsubscribe what they subscribed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DealingServer;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.ServerMessages;
using GarmeNix.ViewModels;
using Handset;
using Xamarin.Forms;
using Xunit;

namespace GarmeNix.Tests
{
    [Collection("Phone")]
    public class ServerMessagesTests
    {
        static Phone StartApp() =>
            Phone.Start(() => new App(), new StringWriter(), Path.Combine(Path.GetTempPath(), "garmenix-tests-" + Path.GetRandomFileName()));

        // A session as it stands once logged in, fed the server's frames by hand.
        static ClientSession Session() => new ClientSession
        {
            Username = "sara", Queue = new ConcurrentQueue<ClientRequest>(),
            LocalTokensDictionary = new ConcurrentDictionary<string, VFXToken> { ["sara"] = new VFXToken() }
        };

        /// <summary>
        /// For example, Message(252, "", "11") gives 252, "!", an empty encoded field, ";", the
        /// encoded "11" and finally "@".
        /// </summary>
        static string Message(int token, params string[] fields) =>
            token + "!" + string.Join(";", Array.ConvertAll(fields, f => Convert.ToBase64String(Encoding.UTF8.GetBytes(f)))) + "@";

        [Fact]
        public void PricesTheServerPushesMoveTheQuotesTheAppKeeps()
        {
            var state = State.Load();
            // A 50 ms tick period makes the host push quote updates many times during the wait.
            var tcp = new TcpHost(new Dealer(state)) { TickMilliseconds = 50 };
            tcp.Start(0);
            var phone = AccountTests.LoggedIn(state, tcp);
            // Past the home screen's own price requests, only the pushed quotes move the prices.
            phone.Wait(1.5);
            // Stopping the host ends the pushes, and the short wait lets the last frames be
            // applied before comparing.
            tcp.Stop();
            phone.Wait(0.3);

            var euro = state.Symbols.Find(s => s.Name == "EURUSD");
            var quote = phone.Ui.Invoke(() => MWSymbol.Find("EURUSD"));
            // The app keeps prices as whole numbers at 4 digits, so the server's decimal bid times
            // 10000 must equal the kept bid.
            Assert.Equal(euro.Bid * 10000, quote.Bid);
            Assert.Equal(euro.Ask * 10000, quote.Ask);
            // The shown bid text is the server's bid written to four places with the invariant
            // culture.
            Assert.Equal(euro.Bid.ToString("F4", System.Globalization.CultureInfo.InvariantCulture), quote.bidPriceVal);
            App.TcpClient.Disconnect();
        }

        [Fact]
        public void APositionUpdateChangesTheKeptPositionOrHandsOnANewOne()
        {
            var phone = StartApp();
            var kept = new OpenPosition { PositionTicket = 7, Amount = 1000 };
            Cache.Positions = new List<OpenPosition> { kept };
            Position added = null;
            MessagingCenter.Subscribe<ServerResult, Position>(this, "ADD_POSITION", (sender, position) => added = position);
            // Each frame carries one JSON position under token 255.
            string Frame(string json) => Message(255, json);

            // Two frames arrive in one call. Ticket 7 matches the cached position and is changed
            // in place, and ticket 8 matches none, so it is handed on through ADD_POSITION.
            Session().GenerateServerMessage(Frame("{\"TicketNumber\":7,\"Amount\":2500,\"SL\":1.19,\"BuySell\":2}") + Frame("{\"TicketNumber\":8,\"Symbol\":\"EURUSD\",\"BuySell\":1}"));
            // The short wait gives the messages time to be applied before the asserts.
            phone.Wait(0.3);

            // The cached object itself changes, and it is marked as a position with IsPosition 1.
            Assert.Equal((2500m, 1.19m, 2, 1), (kept.Amount, kept.S_L, kept.BuySell, kept.IsPosition));
            Assert.Equal((8L, "EURUSD", 1), (added.ticketNumber, added.symbol, added.buySell));
            MessagingCenter.Unsubscribe<ServerResult, Position>(this, "ADD_POSITION");
        }

        [Fact]
        public void AQuoteTellsItsDirectionFromTheTickBefore()
        {
            var phone = StartApp();
            var euro = new MWSymbol { Name = "EURUSD", Digits = 4 };
            Cache.Symbols = new List<MWSymbol> { euro };
            // A rise, a second rise (the colour is spent), then a fall.
            Session().GenerateServerMessage(Message(243, "EURUSD", "10850", "10852") + Message(243, "EURUSD", "10852", "10854") + Message(243, "EURUSD", "10849", "10851"));
            phone.Wait(0.3);
            // From a bid of 10852 to 10849 the difference is -3 and the direction red, and 10849
            // at 4 digits reads 1.0849.
            Assert.Equal(("red", -3m, "1.0849", 10851m), (euro.tickDir, euro.PriceDifference, euro.bidPriceVal, euro.Ask));
        }

        [Fact]
        public void AQuoteTellsTheScreensOnceEachTimeItsColourIsSpent()
        {
            var phone = StartApp();
            var euro = new MWSymbol { Name = "EURUSD", Digits = 4 };
            Cache.Symbols = new List<MWSymbol> { euro };
            var told = 0;
            MessagingCenter.Subscribe<ServerResult, MWSymbol>(this, "UPDATE_MW", (sender, symbol) => told++);
            // Four rises: the colour is spent on the second and on the fourth.
            Session().GenerateServerMessage(Message(243, "EURUSD", "10850", "10852") + Message(243, "EURUSD", "10852", "10854")
                + Message(243, "EURUSD", "10853", "10855") + Message(243, "EURUSD", "10854", "10856"));
            phone.Wait(0.3);
            MessagingCenter.Unsubscribe<ServerResult, MWSymbol>(this, "UPDATE_MW");
            // Only the UPDATE_MW sends are counted, and two sends from four rises mean the first
            // and third rises told no screen.
            Assert.Equal(2, told);
        }

        [Fact]
        public void ADeletedHistoryRowLeavesTheKeptHistory()
        {
            var phone = StartApp();
            var other = new AccountHistory { Ticket = 12 };
            Cache.AccountHistory = new List<AccountHistory> { new AccountHistory { Ticket = 11 }, other };
            // Ticket 11 is removed, and 99 matches no row, so it leaves the list as it is.
            Session().GenerateServerMessage(Message(252, "", "11") + Message(252, "", "99"));
            phone.Wait(0.3);
            // The list is compared as a sequence: only the same other object remains.
            Assert.Equal(new[] { other }, Cache.AccountHistory);
        }
    }
}
