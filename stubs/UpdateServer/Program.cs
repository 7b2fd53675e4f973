// Stand-in for the update server at http://updates.example/, which can't be had here. It serves
// the files of a folder for GET (version.ver, notice.ver, downloads/...) and appends each
// statistics POST to /API/*.php, with its time and endpoint, to stats.log in that folder.
// Usage: dotnet run --project stubs/UpdateServer -- <folder> [port]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;

namespace DayZ_Config_Tweak_Tool.Stubs
{
    public static class UpdateServer
    {
        public static void Main(String[] args)
        {
            String root = Path.GetFullPath(args[0]);
            String port = args.Length > 1 ? args[1] : "80";

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            Console.WriteLine("Serving " + root + " on port " + port);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                String path = context.Request.Url.LocalPath;
                String file = Path.Combine(root, path.TrimStart('/'));

                if ((context.Request.HttpMethod == "POST") && path.StartsWith("/API/") && path.EndsWith(".php"))
                {
                    String body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    var form = HttpUtility.ParseQueryString(body);
                    String fields = String.Join("\t", form.AllKeys.Select(key => key + "=" + form[key]));
                    File.AppendAllText(Path.Combine(root, "stats.log"), DateTime.Now.ToString("s") + "\t" + path + "\t" + fields + "\n");
                }
                else if ((context.Request.HttpMethod == "GET") && File.Exists(file))
                {
                    byte[] data = File.ReadAllBytes(file);
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }
    }
}
