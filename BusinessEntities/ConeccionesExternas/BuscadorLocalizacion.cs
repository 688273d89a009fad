/*
 * Looks up coordinates for places through the Google Geocoding web service, puts places into a
 * nearest-next visiting order, and fetches turn-by-turn driving directions from the Directions web
 * service. Each lookup sends a blocking HTTP GET, reads the whole JSON body and passes it to a
 * private parser. Geocoding results are written into the Lugar objects, and directions come back
 * as DireccionesLista values. A place without usable coordinates is marked with Lat and Lng of 0
 * and Distancia 2000000. The routing methods check for those zeros and send the place's Direccion
 * text to the service instead.
 */
using Android.App;
using Android.Content;
using Android.Net;
using BusinessEntities;
using BusinessEntities.GoogleObjects;
using BusinessEntities.GoogleObjects.BuscarRuta;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Locations;
using Android.Util;

using System.Net;
using Newtonsoft.Json;
using System.Globalization;


namespace ConeccionesExternas
{
    public class BuscadorLocalizacion
    {
        //geocoding obtiene latlng a partir de string de direccion
        public Lugar obtenerLatLng(Lugar lugar)
        {
            try
            {
                Log.Error("Buscando", "entre obtener");
                string direccionBusquedaExert;
                // Adds ",Chile" after the address text, so "Av X 123" is sent as address=Av X
                // 123,Chile. The list overloads below send the text without a country.
                direccionBusquedaExert = String.Format("?address={0},{1}&sensor=true", lugar.Direccion, "Chile");
                var requestUri = "http://maps.googleapis.com/maps/api/geocode/json" + direccionBusquedaExert;

                var request = WebRequest.Create(requestUri);
                var response = request.GetResponse();
                var streamReader = new StreamReader(response.GetResponseStream());
                Log.Error("Buscando", "sali obtener");
                // The parser writes into the same lugar that is returned, so the caller gets the
                // updated object.
                return jsonParseadoLugar(streamReader.ReadToEnd().Trim(), ref lugar);
            }
            catch (Exception)
            {
                // Any network or parse failure returns the input place untouched, with its
                // coordinates as they were before the call.
                return lugar;
            }

        }
        //geocoding obtiene latlng a partir de string de dirección
        //sin timeout a costa de devolver sin cambio una direccion erronea
        public void obtenerLatLng(ref  List<Lugar> lugarLista)
        {
            // Sets no timeout, so each request waits as long as the WebRequest default allows. A
            // failed place is skipped and the loop moves on to the next one.
            List<Lugar> retorno =new List<Lugar>();
            for(int i =0; i<lugarLista.Count; i++)
            {
                Lugar lugar = lugarLista[i];
                try
                {
                    Log.Error("Buscando", "entre obtener");
                    string direccionBusquedaExert;
                    direccionBusquedaExert = String.Format("?address={0}&sensor=true", lugar.Direccion);
                    var requestUri = "http://maps.googleapis.com/maps/api/geocode/json" + direccionBusquedaExert;

                    var request = WebRequest.Create(requestUri);
                    var response = request.GetResponse();
                    var streamReader = new StreamReader(response.GetResponseStream());
                    Log.Error("Buscando", "sali obtener");
                    Lugar lTemp = lugar;
                    retorno.Add(jsonParseadoLugar(streamReader.ReadToEnd().Trim(), ref lTemp));
                }
                catch (Exception)
                {
                    
                }
            }
        }

        //geocoding obtiene latlng a partir de string de dirección
        //retorna error si no recibe respuesta algún string
        public bool getLatLng(ref  List<Lugar> lugarLista)
        {
            List<Lugar> retorno = new List<Lugar>();
            bool toReturn = false;
            for (int i = 0; i < lugarLista.Count; i++)
            {
                Lugar lugar = lugarLista[i];
                try
                {
                    Log.Error("Buscando", "entre obtener");
                    string direccionBusquedaExert;
                    direccionBusquedaExert = String.Format("?address={0}&sensor=true", lugar.Direccion);
                    var requestUri = "http://maps.googleapis.com/maps/api/geocode/json" + direccionBusquedaExert;

                    var request = WebRequest.Create(requestUri);
                    // A timeout of 10000 ms: each lookup gives up after ten seconds.
                    request.Timeout = 10000;
                    var response = request.GetResponse();
                    var streamReader = new StreamReader(response.GetResponseStream());
                    Log.Error("Buscando", "sali obtener");
                    Lugar lTemp = lugar;
                    retorno.Add(jsonParseadoLugar(streamReader.ReadToEnd().Trim(), ref lTemp));
                    // The flag only ends up true if every place in the list is looked up without
                    // an exception.
                    toReturn = true;
                }
                catch (Exception)
                {
                    toReturn = false;
                    // Stops at the first failure, so the places after it are not looked up at all.
                    break;
                }
            }
            // An empty list returns false, because the flag starts false and the loop never runs.
            return toReturn;
        }
        public bool checkConnectivity()
        {
            try
            {
                ConnectivityManager mycon = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
                NetworkInfo netInfo = mycon.ActiveNetworkInfo;
                // ActiveNetworkInfo is null when no network is active. Any exception, such as a
                // failed service cast, is also reported as false.
                if (netInfo != null && netInfo.IsConnected)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

        }
        //metodo auxilair para parsear por geocoding lat/lng
        private Lugar jsonParseadoLugar(String str, ref Lugar lugar)
        {
            ConsultaDireccion googlePlacesCoding;
           
            googlePlacesCoding = JsonConvert.DeserializeObject<ConsultaDireccion>(str);
            // Every result typed "street_address" overwrites Lat and Lng, so if there are several,
            // the last one wins. Results of other types never change the place.
            if(googlePlacesCoding.status == "OK")
            {
                foreach (Resultado resulado in googlePlacesCoding.results)
                {
                    foreach (string tipo in resulado.types)
                    {
                        if (tipo == "street_address")
                        {
                            lugar.Lat = (double)resulado.geometry.location.lat;
                            lugar.Lng = (double)resulado.geometry.location.lng;
                            lugar.Distancia = 0;
                        }
                    }
                }
                // If either coordinate is 0 after the loop, for example when no street_address
                // result came back, the place is marked as unresolved: Distancia 2000000, Lat 0,
                // Lng 0.
                if (lugar.Lat == 0 || lugar.Lng == 0)
                {
                    lugar.Distancia = 2000000;
                    lugar.Lat = 0;
                    lugar.Lng = 0;
                }
            }
            else
            {
                lugar.Distancia = 2000000;
                lugar.Lat = 0;
                lugar.Lng = 0;
            }
            return lugar;
        }
        
        /// <summary>
        /// Joins places into pipe-separated strings of at most cantidad-1 entries each. A place's
        /// Direccion is used when it is not null, otherwise "lat,lng" with dots. Example: five
        /// places with cantidad 3 give "a|b", "c|d" and "e".
        /// </summary>
        private List<string> obtenerDestinos(List<Lugar> listaLugares, int cantidad)
       
        {
            //consideración la cantidad de lugares deben set 1 menos que la cantidad de items en el sub-arregl
            cantidad--;
            List<string> retorno = new List<string>();
            for (int i = 0; i < listaLugares.Count;)
            {
                string stringCoordenadas = "";
                // With cantidad 1, the limit becomes 0 and the inner loop never runs. The chunk is
                // then empty, and the Substring below gets a length of -1.
                for (int j = 0; j != cantidad && j < listaLugares.Count && i < listaLugares.Count; j++, i++)
                {
                    if (listaLugares.ElementAt(i).Direccion != null)
                    {
                        stringCoordenadas = stringCoordenadas + (listaLugares.ElementAt(i).Direccion) + "|";
                    }
                    else
                    {
                        string lat = (listaLugares.ElementAt(i).Lat.ToString()).Replace(",", ".");
                        string lng = (listaLugares.ElementAt(i).Lng.ToString()).Replace(",", ".");
                        stringCoordenadas = stringCoordenadas + lat + "," + lng + "|";
                    }
                }
                // Strips the trailing "|" that the loop leaves after the last entry.
                stringCoordenadas = stringCoordenadas.Substring(0, stringCoordenadas.Length - 1);
                retorno.Add(stringCoordenadas);
            }
          
            return retorno;
        }

        //ordena Lugar por distncia
        public List<Lugar> ordenarDistanciaRuta(List<Lugar> ll, double latInicio, double lngInicio)
        {
            // Location.DistanceBetween writes its result in metres into dist[0], so this
            // one-element array is reused on every comparison.
            float[] dist = new float[1];
            List<Lugar> listaOrdenadaP1 = new List<Lugar>();
            List<Lugar> listaReorganizada = new List<Lugar>();
            // Works on a copy, so removing visited places does not change the caller's list.
            listaOrdenadaP1.AddRange(ll.Select(x => x).ToList());
            Lugar lugarActual = new Lugar();
            lugarActual.Lat = latInicio;
            lugarActual.Lng = lngInicio;
            while (listaOrdenadaP1.Count > 0)
            {
                // Greedy nearest-neighbour pass: from the current point, take the closest place
                // that is left, then continue from there. Example: from the start, B at 1 km is
                // chosen before A at 5 km, and the next search runs from B. If every remaining
                // place is farther than 100000000 m, indice stays 0 and the first remaining place
                // is taken.
                float distMenor = 100000000;
                int indice = 0;
                foreach (var lugar in listaOrdenadaP1)
                {
                    Location.DistanceBetween(lugarActual.Lat, lugarActual.Lng, lugar.Lat, lugar.Lng, dist);
                    if (distMenor > dist[0])
                    {
                        indice = listaOrdenadaP1.IndexOf(lugar);
                        distMenor = dist[0];
                    }
                }
                lugarActual = listaOrdenadaP1[indice];
                listaReorganizada.Add(lugarActual);
                listaOrdenadaP1.RemoveAt(indice);
            }
            return listaReorganizada;
        }
        //1 punto
        public DireccionesLista obtenerIndicacion(double latDesde, double lngDesde, double latHasta, double lngHasta)
        {
            // Replacing "," with "." keeps the URL in dotted decimals under cultures that print a
            // decimal comma. For example, -33,45 becomes -33.45.
            string a1 = latDesde.ToString().Replace(",", ".");
            string a2 = lngDesde.ToString().Replace(",", ".");
            string b1 = latHasta.ToString().Replace(",", ".");
            string b2 = lngHasta.ToString().Replace(",", ".");

            string direccionBusquedaExert;
            direccionBusquedaExert = String.Format("?origin={0},{1}&destination={2},{3}&sensor=false&units=kml&mode=driving", a1, a2, b1, b2);
            var requestUri = "http://maps.googleapis.com/maps/api/directions/json" + direccionBusquedaExert;

            var request = WebRequest.Create(requestUri);
            // This overload has no try block, so network and parse exceptions reach the caller.
            var response = request.GetResponse();
            var streamReader = new StreamReader(response.GetResponseStream());
            Android.Util.Log.Error("Buscando", "sali obtener");
            return obtenerInstruciones(streamReader.ReadToEnd().Trim());
        }
        //obtiene las indicaciones concretas segun una lista de puntos
        //por los cuales debe pasar 
        //limite cerca a 10
        public List<DireccionesLista> obtenerIndicacion(List<Lugar> listaPosicicones, double lat, double lng)
        {
            List<DireccionesLista> retorno = new List<DireccionesLista>();
            int i = 0;
            // First() throws on an empty list. latInicio then holds the origin of each later leg.
            Lugar latInicio = listaPosicicones.First();
            string a1 = "";
            string a2 = "";
            string b1 = "";
            string b2 = "";
            string direccionA = "";
            string direccionB = "";
            string direccionBusquedaExert = "";
            bool reintentado = false;
            for (int j = 0; j < listaPosicicones.Count; j++)
            {
                Lugar temp = listaPosicicones[j];
                // i counts legs that were fetched successfully. While it is 0, the leg starts at
                // the given lat/lng position; after that, it starts at the last place reached.
                if (i == 0)
                {
                    a1 = lat.ToString().Replace(",", ".");
                    a2 = lng.ToString().Replace(",", ".");
                    b1 = temp.Lat.ToString().Replace(",", ".");
                    b2 = temp.Lng.ToString().Replace(",", ".");

                }
                else
                {
                    a1 = latInicio.Lat.ToString().Replace(",", ".");
                    a2 = latInicio.Lng.ToString().Replace(",", ".");
                    b1 = temp.Lat.ToString().Replace(",", ".");
                    b2 = temp.Lng.ToString().Replace(",", ".");
                }
                direccionA = Convert.ToString(latInicio.Direccion);
                direccionB = Convert.ToString(temp.Direccion);
                // A destination with a 0 coordinate is sent by its Direccion text. An origin is
                // sent by text only from the second leg on, when the previous place has a 0
                // coordinate.
                if (temp.Lat == 0 || temp.Lng == 0)
                {
                    if (i != 0 && (latInicio.Lat == 0 || latInicio.Lng == 0))
                    {
                        direccionBusquedaExert = String.Format("?origin={0}&destination={1}&sensor=false&units=kml&mode=driving", direccionA, direccionB);
                    }
                    else
                    {
                        direccionBusquedaExert = String.Format("?origin={0},{1}&destination={2}&sensor=false&units=kml&mode=driving", a1, a2, direccionB);
                    }
                }
                else
                {
                    if (latInicio.Lat == 0 || latInicio.Lng == 0)
                    {
                        direccionBusquedaExert = String.Format("?origin={0}&destination={1},{2}&sensor=false&units=kml&mode=driving", direccionA, b1, b2);
                    }
                    else
                    {
                        direccionBusquedaExert = String.Format("?origin={0},{1}&destination={2},{3}&sensor=false&units=kml&mode=driving", a1, a2, b1, b2);
                    }

                }
           
                try
                {
                    var requestUri = "http://maps.googleapis.com/maps/api/directions/json" + direccionBusquedaExert;

                    var request = WebRequest.Create(requestUri);
                    var response = request.GetResponse();
                    var streamReader = new StreamReader(response.GetResponseStream());
                    Android.Util.Log.Error("Buscando", "sali obtener");
                    retorno.Add(obtenerInstruciones(streamReader.ReadToEnd().Trim()));
                    // latInicio and i advance only on success, so a retried leg keeps the same
                    // origin.
                    latInicio = temp;
                    i++;
                    reintentado = false;
                }
                catch (Exception e)
                {
                    Log.Error("Time out", e.Message);
                    if (reintentado)
                    {
                        break;
                    }
                    reintentado = true;
                    // Stepping j back retries the same place once. If the retry also fails, the
                    // loop ends and only the legs fetched so far are returned.
                    j--;
                }
            }
            return retorno;
        }

        public static double convertirString(string direccion)
        {
            string sepDecimal = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
            // First turns commas into dots, then turns dots into the current culture's currency
            // decimal separator, and then parses with that culture. Example: with "," as the
            // separator, "-33.45" becomes "-33,45" and parses to -33.45.
            return (double.Parse(direccion.Replace(",", ".").Replace(".", sepDecimal)));
        }

        //obtener instrcciones a partir de Json parseado
        private DireccionesLista obtenerInstruciones(String str)
        {
            ConsultaRuta googlePlacesDir;
            googlePlacesDir = JsonConvert.DeserializeObject<ConsultaRuta>(str);
            DireccionesLista dl = new DireccionesLista();
            // Any status other than "OK" gives an empty DireccionesLista, not an exception.
            if (googlePlacesDir.status == "OK")
            {
                // Reads only the first route and its first leg. Each step adds its start point,
                // end point and HTML instruction text, in the order the service returns them.
                foreach (Pasos paso in googlePlacesDir.routes.First().legs.First().steps)
                {
                    LatLngInterno latInicio = new LatLngInterno();
                    LatLngInterno latFin = new LatLngInterno();
                    latInicio.Latitude = (double)paso.start_location.lat;
                    latInicio.Longitude = (double)paso.start_location.lng;
                    latFin.Latitude = (double)paso.end_location.lat;
                    latFin.Longitude = (double)paso.end_location.lng;
                    dl.agregarIndicacion(latInicio, latFin, paso.html_instructions);
                }
            }
            return dl;
        }
    }
}
