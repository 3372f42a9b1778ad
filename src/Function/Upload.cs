using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace IP_Utility.Function
{
    // multipart/form-data 上傳 (韌體、設定檔)
    static class Upload
    {
        public class FileParameter
        {
            public byte[] File { get; set; }
            public string FileName { get; set; }
            public string ContentType { get; set; }

            public FileParameter(byte[] file, string fileName, string contentType)
            {
                File = file;
                FileName = fileName;
                ContentType = contentType;
            }
        }

        public static HttpWebResponse MultipartFormDataPost(string postUrl, string userAgent, Dictionary<string, object> postParameters, int timeout = 30 * 60 * 1000)
        {
            string boundary = "----------" + Guid.NewGuid().ToString("N");
            byte[] body;
            using (MemoryStream ms = new MemoryStream())
            {
                Action<string> write = s => { byte[] b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); };
                foreach (KeyValuePair<string, object> param in postParameters)
                {
                    FileParameter file = param.Value as FileParameter;
                    if (file != null)
                    {
                        write($"--{boundary}\r\nContent-Disposition: form-data; name=\"{param.Key}\"; filename=\"{file.FileName}\"\r\nContent-Type: {file.ContentType ?? "application/octet-stream"}\r\n\r\n");
                        ms.Write(file.File, 0, file.File.Length);
                        write("\r\n");
                    }
                    else write($"--{boundary}\r\nContent-Disposition: form-data; name=\"{param.Key}\"\r\n\r\n{param.Value}\r\n");
                }
                write($"--{boundary}--\r\n");
                body = ms.ToArray();
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(postUrl);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.UserAgent = userAgent;
            request.ContentLength = body.Length;
            request.Timeout = request.ReadWriteTimeout = timeout;
            request.KeepAlive = false;
            using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            return (HttpWebResponse)request.GetResponse();
        }
    }
}
