// Stand-in for the clinical system's application server. It serves the one SOAP operation that
// CallaVik calls, IBinaryFile.GetBlob, at <prefix>soap/IBinaryFile, from blobs kept as files in
// <blob folder>/<PATIENT_ID>/<TABLE>/<FIELD>/<KEY>; anything else gets a SOAP fault.
// Usage: mono AppServer.exe <prefix, e.g. http://127.0.0.1:8081/> <blob folder> [chunk size]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace AppServer
{
    public static class Program
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "urn:GlobalInterface-IBinaryFile";

        // The service hands out 5 MB (5,242,880 bytes) at a time.
        private const int DefaultChunkSize = 5242880;

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: mono AppServer.exe <prefix, e.g. http://127.0.0.1:8081/> <blob folder> [chunk size]");
                return 2;
            }

            var blobFolder = args[1];
            var chunkSize = args.Length > 2 ? int.Parse(args[2]) : DefaultChunkSize;
            var listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("Serving GetBlob at " + args[0] + "soap/IBinaryFile from " + blobFolder);

            while (true)
            {
                var context = listener.GetContext();
                string reply;
                try
                {
                    reply = Answer(context.Request, blobFolder, chunkSize);
                    context.Response.StatusCode = 200;
                }
                catch (Exception ex)
                {
                    reply = Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", ex.Message)));
                    context.Response.StatusCode = 500;
                }

                var bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static string Answer(HttpListenerRequest request, string blobFolder, int chunkSize)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            var operation = request.Url.AbsolutePath.EndsWith("/soap/IBinaryFile")
                ? XDocument.Parse(body).Descendants(Soap + "Body").Elements().FirstOrDefault()
                : null;
            if (operation == null || operation.Name.LocalName != "GetBlob")
                throw new InvalidOperationException("Only GetBlob at soap/IBinaryFile is served.");

            var blobRequest = XElement.Parse(operation.Elements().First(e => e.Name.LocalName == "RequestXML").Value);
            Func<string, string> field = name => (string)blobRequest.Element(name) ?? "";
            var loadFrom = field("LOADFROM") == "" ? 0 : long.Parse(field("LOADFROM"));
            var path = Path.Combine(blobFolder, field("PATIENT_ID"), field("TABLE"), field("FIELD"), field("KEY"));

            var data = new byte[0];
            var resultInfo = "";
            var found = File.Exists(path);
            if (found)
            {
                using (var blob = File.OpenRead(path))
                {
                    blob.Position = Math.Min(loadFrom, blob.Length);
                    data = new byte[Math.Min(chunkSize, blob.Length - blob.Position)];
                    blob.Read(data, 0, data.Length);
                    resultInfo = "<LOADFROM>" + (blob.Position) + "</LOADFROM><DATASIZE>" + blob.Length + "</DATASIZE>";
                }
            }

            return Envelope(new XElement(Service + "GetBlobResponse",
                                         new XElement(Service + "ResultInfo", resultInfo),
                                         new XElement(Service + "Data", Convert.ToBase64String(data)),
                                         new XElement(Service + "return", found ? "true" : "false")));
        }

        private static string Envelope(XElement content)
        {
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap.NamespaceName),
                                new XElement(Soap + "Body", content)).ToString(SaveOptions.DisableFormatting);
        }
    }
}
