/*
 * Uploads a local file with an HTTP POST to a fixed server address and returns the server's reply
 * text. The reply is cut at the first carriage return. An empty reply or any exception returns
 * "Error al Guardar".
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Android.Util;
using BusinessEntities;


namespace ConeccionesExternas
{
    public class SubirArchivos
    {

        private String url = "http://203.0.113.10/subirArchivosVer2/";

        public SubirArchivos()
        {
           
        }


        public String subirFoto(String path) {
            try
            {
                WebClient client = new WebClient();
                client.Headers.Add("Content-Type", "binary/octet-stream");
                byte[] result = client.UploadFile(url, "POST", path);
                String respose = System.Text.Encoding.UTF8.GetString(result, 0, result.Length);
                if (respose.CompareTo("") != 0)
                {
                    // Keeps only the text before the first '\r'. A reply such as "name.jpg\r\n"
                    // gives "name.jpg".
                    return respose.Split('\r')[0];
                }
                else {
                    return "Error al Guardar";
                }
            }
            catch (Exception) {
                return "Error al Guardar";
            }          
        }
    }
}
