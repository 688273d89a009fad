/*
 * Keeps a local SQLite store on the device as a two-way message queue: TBT_IN holds messages taken
 * from the server and TBT_OUT holds messages waiting to be sent. CrearBDConnection must run first
 * to create the file and both tables; each later method opens its own connection through
 * AbrirBDConnection and closes and disposes it in finally. LeerMensajesMobileToDB pulls a batch of
 * at most five unsent rows with SOS rows first, and UpdateTableOUT then marks the sent IDs and
 * reports whether unsent rows remain. In the four message methods, failures are logged to the
 * Android log and LogInterno and turned into empty or false results instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Data.Sqlite;
using System.IO;
using BusinessEntities;
using LogLibreria;

namespace CrossCutting
{
    public class COM_AccessUtilities
    {
        // Crear Base de datos y sus tablas si es que no existe
        public void CrearBDConnection()
        {
            // The same folder and file name are built in AbrirBDConnection, so changing one
            // without the other would make creation and use point at different databases.
            string folderPathForCreateBD = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string pathForCreateBD = System.IO.Path.Combine(folderPathForCreateBD, "GPS_MOBILE.db3");

            bool exists = System.IO.File.Exists(pathForCreateBD);
            SqliteConnection dbconn = new SqliteConnection();

            // An existing file is left untouched, so this schema is applied only when the database
            // is created for the first time.
            if (!exists)
            {
                SqliteConnection.CreateFile(pathForCreateBD);
                dbconn = new SqliteConnection("Data Source=" + pathForCreateBD);
                string cmdCreateTableIN = "CREATE TABLE IF NOT EXISTS TBT_IN(" +
                   "ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, " +
                   "IN_Codigo ntext, " +
                   "IN_Contenido ntext, " +
                   "IN_Procesado bit);";
                string cmdCreateTableOUT = "CREATE TABLE IF NOT EXISTS TBT_OUT(" +
                   "ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, " +
                   "OUT_Codigo ntext, " +
                   "OUT_Contenido ntext, " +
                   "OUT_Enviado bit);";
                // Both CREATE statements are joined into one command text and run through a single
                // ExecuteNonQuery call.
                string cmdCreateTable = cmdCreateTableIN + cmdCreateTableOUT;
                dbconn.Open();
                using (SqliteCommand com = dbconn.CreateCommand())
                {
                    com.CommandText = cmdCreateTable;
                    com.ExecuteNonQuery();
                }
                dbconn.Close(); dbconn.Dispose();
            }
        }

        // Iniciar la conexion a la Base de datos ya creada
        public SqliteConnection AbrirBDConnection()
        {
            string folderPathFOrCreateBD = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string pathForCreateBD = System.IO.Path.Combine(folderPathFOrCreateBD, "GPS_MOBILE.db3");

            SqliteConnection dbconn = new SqliteConnection();
            // The connection is returned already open; the caller owns it and must close and
            // dispose it, as each method here does in its finally block.
            dbconn = new SqliteConnection("Data Source=" + pathForCreateBD);
            dbconn.Open();
            return dbconn;
        }

        // Insertar mensajes extraidos del servidor en la Base de datos para mobile
        public List<int> InsertarMensajesDBToMobile(List<COM_Mensaje> listMessages)
        {
            SqliteConnection dbconn = this.AbrirBDConnection();
            try
            {
                List<int> listID = new List<int>();

                for (int i = 0; i < listMessages.Count(); i++)
                {
                    string query = "INSERT INTO TBT_IN(IN_Codigo, IN_Contenido, IN_Procesado) VALUES(@IN_Codigo, @IN_Contenido, @IN_Procesado);";
                    string codigo = listMessages[i].Codigo;
                    string contenido = listMessages[i].Contenido;
                    // The returned list holds the IDMensaje of each input message, not the rowid
                    // SQLite assigns; the ID is added before the insert runs.
                    int id = listMessages[i].IDMensaje;
                    listID.Add(id);

                    using (SqliteCommand cmd = dbconn.CreateCommand())
                    {
                        cmd.CommandText = query;
                        cmd.Prepare();
                        cmd.Parameters.AddWithValue("@IN_Codigo", codigo);
                        cmd.Parameters.AddWithValue("@IN_Contenido", contenido);
                        // Incoming rows start with IN_Procesado 0, meaning not yet processed.
                        cmd.Parameters.AddWithValue("@IN_Procesado", 0);
                        cmd.ExecuteNonQuery();
                    }
                }
                return listID;
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("COM_AccessUtilities.InsertarMensajesDBToMobile", ex.Message);
                LogInterno objLogError = new LogInterno();
                objLogError.ingresarError(Errores.InsertarMensajesDBToMobile);
                // With no transaction, rows inserted before the failure stay in TBT_IN even though
                // the caller gets an empty list.
                return new List<int>();
            }
            finally
            {
                dbconn.Close();
                dbconn.Dispose();
            }
        }
        // Leer mensajes de la base de datos en mobile para enviarlos al servidor
        public List<COM_Mensaje> LeerMensajesMobileToDB()
        {
            SqliteConnection dbconn = this.AbrirBDConnection();
            try
            {
                // Caps the whole batch at five messages, shared between the SOS query and the
                // second query.
                int contador = 5;
                List<COM_Mensaje> listMessages = new List<COM_Mensaje>();

                // Panico
                string query = "SELECT ID, OUT_Codigo, OUT_Contenido FROM TBT_OUT WHERE OUT_Enviado = 0 AND OUT_Codigo = 'SOS' Limit @CantidadMensajes;";
                // SOS rows are read first so panic messages take the batch slots before any other
                // pending message.
                using (SqliteCommand cmd = dbconn.CreateCommand())
                {
                    cmd.CommandText = query;
                    cmd.Prepare();
                    cmd.Parameters.AddWithValue("@CantidadMensajes", contador);
                    SqliteDataReader SQLresult = cmd.ExecuteReader();

                    while (SQLresult.Read())
                    {
                        // ID is read back as text and parsed; it comes from the INTEGER
                        // autoincrement key.
                        int id = int.Parse(SQLresult["ID"].ToString());
                        string codigo = SQLresult["OUT_Codigo"].ToString();
                        string contenido = SQLresult["OUT_Contenido"].ToString();
                        listMessages.Add(new COM_Mensaje(id, codigo, contenido));
                    }
                }

                // Otros mensajes que no sean panico
                int contadorMensajesEncontrados = listMessages.Count();
                // Example: if 2 SOS rows were found, contador becomes 3 and the second query
                // fetches at most 3 other unsent rows; if 5 SOS rows were found, contador is 0 and
                // the second query is skipped.
                contador = contador - contadorMensajesEncontrados;
                if (contador > 0)
                {
                    string queryContador2 = "SELECT ID, OUT_Codigo, OUT_Contenido FROM TBT_OUT WHERE OUT_Enviado = 0 AND OUT_Codigo <> 'SOS' Limit @CantidadMensajes;";
                    using (SqliteCommand cmd = dbconn.CreateCommand())
                    {
                        cmd.CommandText = queryContador2;
                        cmd.Prepare();
                        cmd.Parameters.AddWithValue("@CantidadMensajes", contador);
                        SqliteDataReader SQLresult = cmd.ExecuteReader();
                        while (SQLresult.Read())
                        {
                            int id = int.Parse(SQLresult["ID"].ToString());
                            string codigo = SQLresult["OUT_Codigo"].ToString();
                            string contenido = SQLresult["OUT_Contenido"].ToString();
                            listMessages.Add(new COM_Mensaje(id, codigo, contenido));
                        }
                    }
                }
                
                // An empty list means no unsent rows, but the catch also returns an empty list, so
                // callers cannot tell an error from an empty queue.
                return listMessages;
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("COM_AccessUtilities.LeerMensajesMobileToDB", ex.Message);
                LogInterno objLogError = new LogInterno();
                objLogError.ingresarError(Errores.LeerMensajesMobileToDBs);
                return new List<COM_Mensaje>();
            }
            finally
            {
                dbconn.Close();
                dbconn.Dispose();
            }
        }

        // Actualizar los mensajes enviados del servidor
        public bool UpdateTableOUT(List<int> listaIDMensajes)
        {
            SqliteConnection dbconn = this.AbrirBDConnection();
            try
            {
                bool estado = false;
                // Each ID gets its own UPDATE; an ID not present in TBT_OUT changes no rows and
                // raises no error, and updates made before a failure stay committed.
                for (int i = 0; i < listaIDMensajes.Count(); i++)
                {
                    int id = listaIDMensajes[i];
                    string queryUpdate = "UPDATE TBT_OUT SET OUT_Enviado = 1 WHERE ID =@id;";
                    using (SqliteCommand cmd = dbconn.CreateCommand())
                    {
                        cmd.CommandText = queryUpdate;
                        cmd.Prepare();
                        cmd.Parameters.AddWithValue("@id", id);
                        cmd.ExecuteNonQuery();
                    }
                }
                //Verificar si hay mensajes para enviar
                string queryContador = "SELECT COUNT(*) FROM TBT_OUT WHERE OUT_Enviado = 0;";
                int contador = 0;
                using (SqliteCommand cmd = dbconn.CreateCommand())
                {
                    cmd.CommandText = queryContador;
                    cmd.Prepare();
                    SqliteDataReader SQLresult = cmd.ExecuteReader();
                    if (SQLresult.Read())
                    {
                        contador = int.Parse(SQLresult[0].ToString());
                    }
                    // Example: 7 unsent rows, 5 marked as sent, 2 remain, so the method returns
                    // true, signalling that another read-and-send round is needed; 0 remaining
                    // returns false.
                    if (contador > 0)
                        estado = true;
                    return estado;
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("COM_AccessUtilities.UpdateTableOUT", ex.Message);
                LogInterno objLogError = new LogInterno();
                objLogError.ingresarError(Errores.LeerMensajesMobileToDBs);
                // false here is the same value as the no-pending result, so an error also stops
                // further send rounds.
                return false;
            }
            finally
            {
                dbconn.Close();
                dbconn.Dispose();
            }
        }

        // Insertar mensaje de panico cuano no existe conexion
        public void InsertarPanicoNoEnviado(string idMobile, string codigo, string mensaje)
        {
            SqliteConnection dbconn = this.AbrirBDConnection();
            try
            {
                // Only codigo and mensaje are stored; the row joins the same TBT_OUT queue read by
                // LeerMensajesMobileToDB.
                string queryInsert = "INSERT INTO TBT_OUT(OUT_Codigo, OUT_Contenido, OUT_Enviado) VALUES(@OUT_Codigo, @OUT_Contenido, @OUT_Enviado);";
                using (SqliteCommand cmd = dbconn.CreateCommand())
                {
                    cmd.CommandText = queryInsert;
                    cmd.Prepare();
                    cmd.Parameters.AddWithValue("@OUT_Codigo", codigo);
                    cmd.Parameters.AddWithValue("@OUT_Contenido", mensaje);
                    // Stored as not sent so the next LeerMensajesMobileToDB picks it up, and with
                    // the code 'SOS' it is taken ahead of other messages.
                    cmd.Parameters.AddWithValue("@OUT_Enviado", 0);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The method returns nothing, so a failed insert is known only through these logs
                // and the caller continues as if it succeeded.
                Android.Util.Log.Error("COM_AccessUtilities.InsertarPanicoNoEnviado", ex.Message);
                LogInterno objLogError = new LogInterno();
                objLogError.ingresarError(Errores.LeerMensajesMobileToDBs);
            }
            finally
            {
                dbconn.Close();
                dbconn.Dispose();
            }
        }
    }
}
