// Espacios de nombres que las pantallas importan sin usar ninguno de sus tipos
namespace ExtensionClass { }
namespace AndroidApp { }
namespace ImageProcessing { }
namespace ParserSQL.V2 { }
namespace BusinessLayer.Controller { }
