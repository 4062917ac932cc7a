/*
 * Saves each file of a multipart upload under /uploads/ and returns the stored URL paths. Each
 * file gets a new GUID name that keeps the original extension. Any file whose extension is not in
 * the image list turns the request into a 400 response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Http;

namespace DrameNo.Controllers
{
    [Authorize]
    public class FileUploadController : BaseController
    {
        /// <summary>
        /// Compared after lowercasing, so .JPG and .Png pass as well.
        /// </summary>
        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp", ".heic" };

        public string Post()
        {
            var log = NLog.LogManager.GetCurrentClassLogger();
            HttpRequest httpRequest = System.Web.HttpContext.Current.Request;
            if (httpRequest.Files.Count > 0)
            {
                List<string> files = new List<string>();
                foreach (string file in httpRequest.Files)
                {
                    var postedFile = httpRequest.Files[file];
                    // The GUID keeps stored names unique; from the client's file name only the
                    // extension survives.
                    var codeImage = Guid.NewGuid() + Path.GetExtension(postedFile.FileName);
                    // Taking the extension of the generated name yields the original extension, so
                    // a file with no extension fails this check.
                    if (!ImageExtensions.Contains(Path.GetExtension(codeImage).ToLowerInvariant()))
                    {
                        throw new HttpResponseException(HttpStatusCode.BadRequest);
                    }

                    // MapPath turns the site-relative folder into a physical path, and the folder
                    // is created the first time it is needed.
                    var fileSavedPath = HttpContext.Current.Server.MapPath("/uploads/");
                    if (!Directory.Exists(fileSavedPath))
                    {
                        Directory.CreateDirectory(fileSavedPath);
                    }
                    var filePath = fileSavedPath + codeImage;
                   
                    postedFile.SaveAs(filePath);
                    files.Add("/uploads/" + codeImage);

                }
                // One file returns its path alone; several are joined with ';', e.g.
                // /uploads/a.png;/uploads/b.jpg.
                if (files.Count == 1)
                {
                    return files[0];
                }
                else
                {
                    return String.Join(";", files);
                }
            }
            // Empty string when the request carried no files.
            return "";
        }
    }

}
