/*
 * Carries one GET request's URL, response body, error text and status between GetHttpResult and
 * the coroutine that polls for it.
 */
using System.Net;

internal class HttpRequestHelper
{
    public string Url;
    public string ResultString;
    public string ErrorMsg;
    public HttpStatusCode Code = HttpStatusCode.Accepted;
}
