/*
 * Computes and checks a mod-11 check digit for an integer, where the digit is a numeral, "0" or
 * "K".
 */
using System;

namespace ObvaRia
{
    public class ValidarRut
    {
        private int _numero;
        private string _digitoVerificador;

        public int Numero
        {
            get { return _numero; }
            set { _numero = value; }
        }

        public string DigitoVerificador
        {
            get { return _digitoVerificador; }
            set { _digitoVerificador = value.ToUpper(); }
        }

        /// <summary>
        /// digitoVerificador must not be null. The value is upper-cased so that "k" matches "K".
        /// </summary>
        public ValidarRut(int numero, string digitoVerificador)
        {
            _numero = numero;
            _digitoVerificador = digitoVerificador.ToUpper();
        }

        public bool ObtenerValidezRut()
        {
            if (_digitoVerificador == CalcularDigitoVerificador(_numero))
            {
                return true;
            }

            return false;
        }

        public static string CalcularDigitoVerificador(int numero)
        {
            string auxiliar = numero.ToString();
            int total = 0;
            int[] cifras = new int[] { 3, 2, 7, 6, 5, 4, 3, 2 };
            int posicionCifra = cifras.Length - 1;
            string resto;
            int valor;

            // Digits are read from the right and weighted 2, 3, 4, 5, 6, 7, then 2 again. For
            // example, 12345678 gives a total of 138, and 138 % 11 = 6, so the result is 11 - 6 =
            // 5.
            for (int x = auxiliar.Length - 1; x >= 0; x--)
            {
                total += cifras[posicionCifra] * Int32.Parse(auxiliar.Substring(x, 1));
                posicionCifra = posicionCifra == 0 ? cifras.Length - 3 : posicionCifra - 1;
            }

            // A remainder of 0 gives 11, which becomes "0". A remainder of 1 gives 10, which
            // becomes "K".
            valor = 11 - (total % 11);
            if (valor == 11)
            {
                resto = "0";
            }
            else if (valor == 10)
            {
                resto = "K";
            }
            else
            {
                resto = valor.ToString();
            }

            return resto;
        }
    }
}
