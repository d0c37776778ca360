/*
 * Creates folders and uploads files on a site described by a WebServiceInfo. The string and Uri
 * constructors look that WebServiceInfo up through Global.pc.GetWebServiceInfo, so the credentials
 * used come from that lookup.
 */
using System;
using System.Web.Services.Protocols;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms; 
using SPLiberationLib.DwsWR;



namespace SPLiberationLib
{
    public  class Upload
    {

        public Upload(string baseUrl)
            :this(new Uri(baseUrl))
        {
        }


        public Upload(Uri baseUrl)
            : this(Global.pc.GetWebServiceInfo(baseUrl))
        {
        }

        protected  WebServiceInfo _wsInfo;

        public Upload(WebServiceInfo wsInfo)
        {
            _wsInfo = wsInfo;
        }

        protected WRType GetWRType()
        {
            return WRType.Dws;
        }


        public void CreateFolder(string folder)
        {
            DwsWR.Dws d = _wsInfo.GetWebService(GetWRType()) as DwsWR.Dws;
            // Folder creation goes through a Dws SOAP proxy that GetWebService points at this site
            // and gives the site's credentials.
            d.CreateFolder(folder);

        }

        public Uri UploadFile(string filepath, Uri urlFolder)
        {
            // The upload is delegated to CommonFuncs, which receives the site's credentials.
            return CommonFuncs.UploadFile(filepath, urlFolder, _wsInfo.Cred);
        }
    }

}
