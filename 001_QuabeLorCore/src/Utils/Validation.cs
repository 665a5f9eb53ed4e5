/*
 * Checks a nine-character number, returning false rather than throwing for bad input. The first
 * digit must be in an allowed set, and the last digit must equal a mod-11 check digit computed
 * from the first eight.
 */
namespace QuabeLor.Core.Utils
{
    public class Validation
    {
        private static NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        public static bool ValidateNIF(string  Contribuinte)
        {
            int total = 0;
            long valor=0;
            if (string.IsNullOrEmpty(Contribuinte))
                return false;
            if (Contribuinte.Length != 9 || !long.TryParse(Contribuinte, out valor))
                return false;
            switch ((Contribuinte)[0])
            {
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '8':
                case '9':
                    break;
                default:
                    return false;
            }
            total = int.Parse(Contribuinte[0].ToString()) * 9;
            // The weights run from 9 down to 2: the first digit is weighted 9, and digit i is
            // weighted 9 - i.
            for (int i = 1; i <= 7; i++)
            {
                total = total + int.Parse(Contribuinte[i].ToString()) * (10 - (i + 1));
            }
            // Example "123456789": the weighted sum is 156, 156 % 11 = 2, and 11 - 2 = 9, which
            // matches the last digit. Remainders 0 and 1 give 11 and 10, which become 0.
            total = 11 - total % 11;
            if (total >= 10)
                total = 0;
            return total == int.Parse(Contribuinte[8].ToString());
        }
    }
}
