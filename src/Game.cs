/*
 * Wraps an HTTP game server at a host-and-port address. Start requests a new game and stores its
 * ID, and Check or CheckFast then send that ID with the current L, R and U motor values and parse
 * the reply into a Response. Any failure, including a parse failure inside Response, comes back as
 * a Response whose GameResult holds the exception message.
 */
using System;
using System.Net;

namespace PristaniNaMesici {
    public class Game {
        private readonly string address;

        private readonly WebClient wc = new WebClient();
        public int Id;
        public double L, R, U;

        public Game(string address) {
            this.address = address;
        }

        public Response Start() {
            var res = GetResponse("start");
            Id = res.ID;
            return res;
        }

        public Response Check() {
            // Invariant formatting writes the doubles with a '.' separator, so 0.5 stays 0.5
            // rather than 0,5 under a comma culture. Id stays 0 until Start has run.
            return GetResponse(FormattableString.Invariant($"stav?id={Id}&doleva={L}&doprava={R}&nahoru={U}"));
        }

        public Response CheckFast() {
            return GetResponseFast(FormattableString.Invariant($"stav?id={Id}&doleva={L}&doprava={R}&nahoru={U}"));
        }

        public void SetMotors(double left, double right, double up) {
            L = left;
            R = right;
            U = up;
        }

        private Response GetResponseFast(string parameters) {
            try {
                var uri = $"http://{address}/{parameters}";
                using var client = new WebClient();
                var result = client.DownloadString(uri);
                return new Response(result);
            } catch (Exception e) {
                return new Response(e.Message, true);
            }
        }

        private Response GetResponse(string parameters) {
            try {
                var uri = $"http://{address}/{parameters}";
                var result = wc.DownloadString(uri);
                return new Response(result);
            } catch (Exception e) {
                return new Response(e.Message, true);
            }
        }
    }
}
