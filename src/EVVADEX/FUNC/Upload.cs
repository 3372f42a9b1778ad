using System.Collections.Generic;
using System.IO;
using System.Net;
using F = IP_Utility.Function.Upload;

namespace EVVADEX.FUNC
{
    public static class Upload
    {
        // multipart/form-data: 檔案 (欄位 UPG_KEY) + MD5 檔
        public static HttpWebResponse MultipartFormDataPost(UPLOAD_REQ req)
        {
            var PARTS = new Dictionary<string, object> { { req.UPG_KEY, PART(req.FILE_FULL_PATH) } };
            if (!string.IsNullOrEmpty(req.MD5_FILE_FULL_PATH) && File.Exists(req.MD5_FILE_FULL_PATH))
                PARTS.Add("MD5", PART(req.MD5_FILE_FULL_PATH));
            return F.MultipartFormDataPost(req.UPG_SAVE, null, PARTS, req.H.UPLOAD_TIMEOUT_MTIME);
        }

        private static F.FileParameter PART(string path)
        {
            return new F.FileParameter(File.ReadAllBytes(path), FUNC_DATA.GetNameFormPath(path), null);
        }
    }
}
