using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElbeVan;

internal class Api
{
    public string Username { get; set; }

    public string Password { get; set; }

    public string AllowedTime { get; set; }

    private const string WebPage = "http://internet-portal.example/internet_api.php";

    private string GetDataFromWeb(string task)
    {
        var myReq = (HttpWebRequest)WebRequest.Create(WebPage);
        var passenger = "task=" + task;
        passenger = passenger + "&username=" + Uri.EscapeDataString(Username ?? string.Empty);
        passenger = passenger + "&p=" + Uri.EscapeDataString(Password ?? string.Empty);
        try
        {
            var byteArray = Encoding.ASCII.GetBytes(passenger);
            myReq.Method = "POST";
            myReq.ContentType = "application/x-www-form-urlencoded";
            myReq.ContentLength = byteArray.Length;
            using (Stream dataStream = myReq.GetRequestStream())
            {
                dataStream.Write(byteArray, 0, byteArray.Length);
            }
            int tryColunter = 0;
            try
            {
                tryColunter = (int)((HttpWebResponse)myReq.GetResponse()).StatusCode;
            }
            catch (WebException ex)
            {
                using (ex.Response)
                    tryColunter = ex.Response is HttpWebResponse errorResponse ? (int)errorResponse.StatusCode : 0;
            }
            if (tryColunter == (int)HttpStatusCode.OK)
            {
                using (var sr = new StreamReader(((HttpWebResponse)myReq.GetResponse()).GetResponseStream() ?? throw new InvalidOperationException()))
                    return sr.ReadToEnd();
            }
            return "-1";
        }
        catch (WebException)
        {
            return "-1";
        }
    }

    public string AllowedTraffic()
    {
        dynamic respone = JsonConvert.DeserializeObject<object>(GetDataFromWeb("getMaxAllowedTrafficAndTime"));
        // "-1" (the portal refused or is out of reach) is no object: the allowance stays unknown.
        if (!(respone is JObject))
        {
            AllowedTime = null;
            return null;
        }
        AllowedTime = respone.AllowedTime == "-1" ? "U" : (string)respone.AllowedTime;
        return respone.AllowedTraffic == "-1" ? "U" : (string)respone.AllowedTraffic;
    }

    public string UserExist()
    {
        return !string.IsNullOrEmpty(Username) ? GetDataFromWeb("checkAccount") : "0";
    }

    public string LastError()
    {
        switch (UserExist())
        {
            case "0":
                return Strings.UsernameOrPasswordError;
            case "-1":
                return Strings.AuthenticationUnknownError;
        }
        var error = GetDataFromWeb("getLastError");
        return error == "-1" ? Strings.AuthenticationUnknownError : string.Format(Strings.AuthenticationSpecialError, error);
    }
}
