/*
 * Sends form POSTs to one fixed portal endpoint, each carrying a task name and the Username and
 * Password properties, which must be set first. GetDataFromWeb returns the body on HTTP 200 and
 * "-1" otherwise, and the public methods branch on that value. AllowedTraffic also fills
 * AllowedTime, and LastError runs an account check before asking for the error text.
 */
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

    /// <summary>
    /// Set only by AllowedTraffic: null when the reply is no JSON object, "U" when the portal sends
    /// "-1".
    /// </summary>
    public string AllowedTime { get; set; }

    private const string WebPage = "http://internet-portal.example/internet_api.php";

    private string GetDataFromWeb(string task)
    {
        var request = WebRequest.Create(WebPage);
        // The task goes in unescaped, so it must already be form-safe; the credentials are
        // escaped, and null becomes empty.
        var postData = "task=" + task;
        postData = postData + "&username=" + Uri.EscapeDataString(Username ?? string.Empty);
        postData = postData + "&p=" + Uri.EscapeDataString(Password ?? string.Empty);
        try
        {
            var byteArray = Encoding.ASCII.GetBytes(postData);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = byteArray.Length;
            using (Stream dataStream = request.GetRequestStream())
            {
                dataStream.Write(byteArray, 0, byteArray.Length);
            }
            int statusCode = 0;
            try
            {
                statusCode = (int)((HttpWebResponse)request.GetResponse()).StatusCode;
            }
            catch (WebException ex)
            {
                // An error status such as 401 arrives as a WebException; its code is read and the
                // response disposed, and a missing response gives 0, which ends in "-1".
                using (ex.Response)
                    statusCode = ex.Response is HttpWebResponse errorResponse ? (int)errorResponse.StatusCode : 0;
            }
            if (statusCode == (int)HttpStatusCode.OK)
            {
                using (var sr = new StreamReader(request.GetResponse().GetResponseStream() ?? throw new InvalidOperationException()))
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
        dynamic response = JsonConvert.DeserializeObject<object>(GetDataFromWeb("getMaxAllowedTrafficAndTime"));
        // "-1" (the portal refused or is out of reach) is no object: the allowance stays unknown.
        if (!(response is JObject))
        {
            AllowedTime = null;
            return null;
        }
        AllowedTime = response.AllowedTime == "-1" ? "U" : (string)response.AllowedTime;
        return response.AllowedTraffic == "-1" ? "U" : (string)response.AllowedTraffic;
    }

    public string UserExist()
    {
        // An empty Username returns "0" without a request, so LastError reports a credentials
        // error.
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
        // Reached only when the account check gave neither "0" nor "-1".
        var error = GetDataFromWeb("getLastError");
        return error == "-1" ? Strings.AuthenticationUnknownError : string.Format(Strings.AuthenticationSpecialError, error);
    }
}
