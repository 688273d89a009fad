namespace BusinessEntities
{
    // Carpeta y archivo de la ultima foto tomada con la camara
    public static class App
    {
        /// <summary>
        /// Static: one value shared by every caller in the process.
        /// </summary>
        public static Java.IO.File _file;
        public static Java.IO.File _dir;
    }
}
