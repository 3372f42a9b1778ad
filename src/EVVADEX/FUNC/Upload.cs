using System.IO;
using System.Net;
using System.Text;

namespace EVVADEX.FUNC
{
    public static class Upload
    {
        // multipart/form-data: 檔案 (欄位 UPG_KEY) + MD5 檔
        public static HttpWebResponse MultipartFormDataPost(UPLOAD_REQ req)
        {
            var BOUNDARY = "----EVVADEX" + System.DateTime.Now.Ticks.ToString("x");
            var BODY = new MemoryStream();
            PART(BODY, BOUNDARY, req.UPG_KEY, req.FILE_FULL_PATH);
            if (!string.IsNullOrEmpty(req.MD5_FILE_FULL_PATH) && File.Exists(req.MD5_FILE_FULL_PATH))
                PART(BODY, BOUNDARY, "MD5", req.MD5_FILE_FULL_PATH);
            var END = Encoding.ASCII.GetBytes("--" + BOUNDARY + "--\r\n");
            BODY.Write(END, 0, END.Length);

            var REQ = (HttpWebRequest)WebRequest.Create(req.UPG_SAVE);
            REQ.Method = "POST";
            REQ.ContentType = "multipart/form-data; boundary=" + BOUNDARY;
            REQ.Timeout = REQ.ReadWriteTimeout = req.H.UPLOAD_TIMEOUT_MTIME;
            REQ.KeepAlive = false;
            REQ.ContentLength = BODY.Length;
            using (var S = REQ.GetRequestStream()) BODY.WriteTo(S);
            return (HttpWebResponse)REQ.GetResponse();
        }

        private static void PART(Stream s, string boundary, string name, string path)
        {
            var HEAD = Encoding.UTF8.GetBytes(string.Format(
                "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: application/octet-stream\r\n\r\n",
                boundary, name, FUNC_DATA.GetNameFormPath(path)));
            s.Write(HEAD, 0, HEAD.Length);
            var DATA = File.ReadAllBytes(path);
            s.Write(DATA, 0, DATA.Length);
            s.Write(new byte[] { 13, 10 }, 0, 2);
        }
    }
}
