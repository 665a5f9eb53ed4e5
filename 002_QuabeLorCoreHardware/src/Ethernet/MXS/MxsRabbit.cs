/*
 * Parses text access frames made of an answer flag, a reader letter, a direction digit and a
 * serial into a Command, reading each field at a fixed character position. The reply is built by
 * writing the same fields back with the permit flag and the command time.
 */
using QuabeLor.Core.Enums;
using System;

namespace QuabeLor.Core.Hardware.Ethernet.MXS
{
    class MxsRabbit : IMxs
    {
        public Command AccessMessageFromString(string msg, bool serial)
        {
            var command = new Command();

            // msg must have at least three characters, because indices 0 to 2 are read directly.
            switch (msg[0])
            {
                case 'A':
                case 'a':
                    command.NeedAnswer = true;
                    break;
                default:
                    command.NeedAnswer = false;
                    break;
            }

            switch (msg[1])
            {
                case 'C':
                case 'c':
                    command.Local = AccessLocal.LeitorC;
                    break;
                default:
                    command.Local = AccessLocal.LeitorA;

                    break;

            }


            switch (msg[2])
            {
                case '1':
                    command.Tipo = AcessoTipos.Entrada;
                    break;
                case '9':
                    command.Tipo = AcessoTipos.Saida;
                    break;
                default:
                    command.Tipo = AcessoTipos.Invalido;
                    break;
            }

            command.Serial = msg.Substring(3);
            if (serial)
            {
                // A 14-character serial starting with six zeros loses them, so "00000012345678"
                // becomes "12345678". Otherwise, a serial that is not 10 characters long and
                // starts with four zeros loses those four.
                if (command.Serial.Length == 14 && command.Serial.StartsWith("000000"))
                    command.Serial = command.Serial.Substring(6);
                else if (command.Serial.Length != 10 && command.Serial.StartsWith("0000"))
                    command.Serial = command.Serial.Substring(4);


            }

            return command;
        }

        public string AccessAnswer(Command msg)
        {
            // Reply layout: 'A', reader C or A, direction 1, 9 or 0, permit 1 or 0, then hour and
            // minute. A permitted entry on reader C at 09:30 gives "AC110930".
            string frase = "A"; //String de resposta
            //0

            frase = frase + (msg.Local == AccessLocal.LeitorC ? 'C' : 'A');
            //1

            frase = frase + (msg.Tipo == AcessoTipos.Entrada ? '1' : (msg.Tipo == AcessoTipos.Saida ? '9' : '0'));
            //2

            frase = frase + (msg.Permit ? '1' : '0');
            //3

            frase = frase + msg.Hora.Hour.ToString("00");// Hora
            //4

            frase = frase + msg.Hora.Minute.ToString("00");
            //6
            return frase;
        }
    }
}
