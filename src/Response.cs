/*
 * Turns one server reply into fields. A known end message or an error text goes into GameResult.
 * Any other reply is read as five newline-separated lines that give ID, then X Y, then VX VY, then
 * P, then L R.
 */
using System.Globalization;

namespace PristaniNaMesici {
    public class Response {
        public string GameResult;
        public int ID;
        public double L, R, X, Y, VX, VY, P;

        public Response(string response, bool error = false) {
            if ((response == "Krach!" || response == "Zdar!") | error)
                GameResult = response;
            else {
                var lines = response.Split('\n');
                // A malformed reply throws here or further down. Game catches the exception and
                // returns an error Response that carries the exception message.
                ID = int.Parse(lines[0]);
                var xy = lines[1].Split(' ');
                X = double.Parse(xy[0], CultureInfo.InvariantCulture);
                Y = double.Parse(xy[1], CultureInfo.InvariantCulture);
                var vxvy = lines[2].Split(' ');
                VX = double.Parse(vxvy[0], CultureInfo.InvariantCulture);
                VY = double.Parse(vxvy[1], CultureInfo.InvariantCulture);
                P = double.Parse(lines[3], CultureInfo.InvariantCulture);
                var leftright = lines[4].Split(' ');
                L = double.Parse(leftright[0], CultureInfo.InvariantCulture);
                R = double.Parse(leftright[1], CultureInfo.InvariantCulture);
            }
        }
    }
}
