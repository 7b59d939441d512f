/*
 * Captures one HTTP request as a snapshot for logging. LoggingModel and ExceptionModel each take
 * the browser capabilities and the request. Each copies selected fields into a new RequestModel
 * and BrowserModel, reads area, controller and action from the route data, and stamps an id and a
 * creation time from the local clock. The two types build identical request and browser parts but
 * carry different extras: LoggingModel has a DateEnded field, while ExceptionModel has text fields
 * for exception details. The parameterless constructors leave everything empty, so instances can
 * also be filled property by property.
 */
using System;
using System.Web;
using System.Web.Mvc;
using BelriTra.Core.Extensions;
using System.ComponentModel.DataAnnotations;
using BelriTra.Core.Models;

namespace BelriTra.Core.Filters
{
    public   class LoggingModel
    {


        /// <summary>
        /// Leaves every property at its default, for code that populates the object itself.
        /// </summary>
        public LoggingModel()
        { }

        /// <summary>
        /// Both arguments are dereferenced without null checks, so a null b or r throws
        /// NullReferenceException before anything is assigned.
        /// </summary>
        public LoggingModel(HttpBrowserCapabilities b
            , HttpRequest r)
        {


            var requestModel = new RequestModel();
            // UserName stays null for anonymous requests, so a null name in a log entry means the
            // request was not authenticated.
            if (r.RequestContext.HttpContext.User.Identity.IsAuthenticated)
            {
                requestModel.UserName = r.RequestContext.HttpContext.User.Identity.Name;
            }
            requestModel.ApplicationPath = r.ApplicationPath;
            requestModel.ContentLength = r.ContentLength;
            requestModel.IsLocal = r.IsLocal;
            requestModel.IsSecureConnection = r.IsSecureConnection;
            requestModel.Path = r.Path;
            requestModel.PhysicalAppPath = r.PhysicalApplicationPath;
            requestModel.PhysicalPath = r.PhysicalPath;
            // The query collection is kept as its string form, such as a=1&b=2 without the leading
            // question mark, so the model holds only simple values.
            requestModel.QueryString = r.QueryString.ToString ();
            requestModel.RawUrl = r.RawUrl;
            // Url keeps the full Uri object, while Path and RawUrl keep strings.
            requestModel.Url = r.Url;
            requestModel.UserHostAddress = r.UserHostAddress;
            requestModel.UserHostName = r.UserHostName;
            requestModel.UserAgent = r.UserAgent;
            if (r.UrlReferrer != null)
            {
                requestModel.UrlReferrer = r.UrlReferrer.AbsolutePath;
            }
            this.Request = requestModel;

            // Casting a missing route value to string gives null, so a route without an area entry
            // leaves Area null; a present non-string value would throw InvalidCastException.
            this.Area = (string)r.RequestContext.RouteData.Values["area"];
            this.Controller = (string)r.RequestContext.RouteData.Values["controller"];
            this.Action = (string)r.RequestContext.RouteData.Values["action"];

            
            // Copies the capabilities one property at a time into a plain object. The mobile
            // manufacturer and model land in the shorter MobileManufacturer and MobileModel names.
            var browserModel = new BrowserModel();
            browserModel.Beta = b.Beta;
            browserModel.Browser = b.Browser;
            browserModel.CanSendMail = b.CanSendMail;
            browserModel.Cookies = b.Cookies;
            browserModel.Crawler = b.Crawler;
            browserModel.EcmaScriptVersion = b.EcmaScriptVersion;
            browserModel.Frames = b.Frames;
            browserModel.HasBackButton = b.HasBackButton;
            browserModel.Id = b.Id;
            browserModel.InputType = b.InputType;
            browserModel.IsColor = b.IsColor;
            browserModel.IsMobileDevice = b.IsMobileDevice;
            browserModel.JavaApplets = b.JavaApplets;
            browserModel.JScriptVersion = b.JScriptVersion;
            browserModel.MajorVersion = b.MajorVersion;
            browserModel.MinorVersion = b.MinorVersion;
            browserModel.MobileManufacturer = b.MobileDeviceManufacturer;
            browserModel.MobileModel = b.MobileDeviceModel;
            browserModel.Platform = b.Platform; 
            browserModel.Type = b.Type;
            browserModel.VBScript = b.VBScript;
            browserModel.Version = b.Version;
            browserModel.Win32 = b.Win32;
            // The id comes from the local clock through the TickBased and ToBase64 extensions.
            // DateCreated is set by a separate DateTime.Now call below, so the two may differ
            // slightly.
            this.LoggingId = DateTime.Now.TickBased().ToBase64();

            this.Browser = browserModel;
            
            // Local time, not UTC.
            this.DateCreated = DateTime.Now;



        }


        /// <summary>
        /// Marks LoggingId as the entity key for data-annotation based mapping.
        /// </summary>
        [Key]
        public string LoggingId { get; set; }

        /// <summary>
        /// These 128-character limits apply when the model is validated or mapped; ExceptionModel
        /// declares no such limits for the same fields.
        /// </summary>
        [StringLength(128)]
        public string Area { get; set; }
        
        [StringLength(128)]
        public string Controller { get; set; }
        
        [StringLength(128)]
        public string Action { get; set; }
        public BrowserModel Browser { get; set; }

        public RequestModel Request { get; set; }

        public DateTime DateCreated { get; set; }
        /// <summary>
        /// Not assigned by the constructor, so it stays DateTime.MinValue until the caller sets it.
        /// </summary>
        public DateTime DateEnded { get; set; }
    }

    /// <summary>
    /// A plain copy of browser capability values: every member is an auto-property with no logic,
    /// filled by the constructors in this file.
    /// </summary>
    public class BrowserModel
    {

        public  bool Beta
        {
            get;
            set;
        }

        public string Browser
        {
            get;
            set;
        }

        public bool CanSendMail
        {
            get;
            set;
        }

        public bool Cookies
        {
            get;
            set;
        }

        public bool Crawler
        {
            get;
            set;
        }

        /// <summary>
        /// EcmaScriptVersion and JScriptVersion hold System.Version objects, while Version below
        /// holds the browser version as text.
        /// </summary>
        public Version EcmaScriptVersion
        {
            get;
            set;
        }

        public bool Frames
        {
            get;
            set;
        }

        public bool HasBackButton
        {
            get;
            set;
        }

        public string Id
        {
            get;
            set;
        }

        public string InputType
        {
            get;
            set;
        }

        public bool IsColor
        {
            get;
            set;
        }

        public bool IsMobileDevice
        {
            get;
            set;
        }

        public bool JavaApplets
        {
            get;
            set;
        }

        public Version JScriptVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Held as double, so the integer major version from HttpBrowserCapabilities widens on
        /// assignment.
        /// </summary>
        public double MajorVersion
        {
            get;
            set;
        }

        public double MinorVersion
        {
            get;
            set;
        }

        public string MobileManufacturer
        {
            get;
            set;
        }

        public string MobileModel
        {
            get;
            set;
        }

        public string Platform
        {
            get;
            set;
        }

        public string Type
        {
            get;
            set;
        }

        public bool VBScript
        {
            get;
            set;
        }

        public string Version
        {
            get;
            set;
        }

        public bool Win32
        {
            get;
            set;
        }

    }

    /// <summary>
    /// A flat copy of request fields. ContentLength is the body size in bytes, UrlReferrer holds
    /// only a path, and UserName is null for anonymous users.
    /// </summary>
    public class RequestModel
    {
        public string UserName { get; set; }
        public string ApplicationPath { get; set; }
        public int ContentLength { get; set; }
        public bool IsLocal { get; set; }
        public bool IsSecureConnection { get; set; }
        public string Path { get; set; }
        public string PhysicalAppPath { get; set; }
        public string PhysicalPath { get; set; }
        public string QueryString { get; set; }
        public string RawUrl { get; set; }
        public Uri Url { get; set; }
        public string UserHostAddress { get; set; }
        public string UserHostName { get; set; }
        public string UserAgent { get; set; }
        public string UrlReferrer { get; set; }
    }

    public class ExceptionModel
    {
        public ExceptionModel()
        { }

        /// <summary>
        /// Builds the same request, route and browser snapshot as the LoggingModel constructor, but
        /// stores the clock-derived id in ErrorId. Source, Error, InnerException, StackTrace and
        /// Data stay null until the caller sets them.
        /// </summary>
        public ExceptionModel(HttpBrowserCapabilities b
            , HttpRequest r)
        {


            var requestModel = new RequestModel();
            if (r.RequestContext.HttpContext.User.Identity.IsAuthenticated)
            {
                requestModel.UserName = r.RequestContext.HttpContext.User.Identity.Name;
            }
            requestModel.ApplicationPath = r.ApplicationPath;
            requestModel.ContentLength = r.ContentLength;
            requestModel.IsLocal = r.IsLocal;
            requestModel.IsSecureConnection = r.IsSecureConnection;
            requestModel.Path = r.Path;
            requestModel.PhysicalAppPath = r.PhysicalApplicationPath;
            requestModel.PhysicalPath = r.PhysicalPath;
            requestModel.QueryString = r.QueryString.ToString();
            requestModel.RawUrl = r.RawUrl;
            requestModel.Url = r.Url;
            requestModel.UserHostAddress = r.UserHostAddress;
            requestModel.UserHostName = r.UserHostName;
            requestModel.UserAgent = r.UserAgent;
            if (r.UrlReferrer != null)
            {
                requestModel.UrlReferrer = r.UrlReferrer.AbsolutePath;
            }
            this.Request = requestModel;

            this.Area = (string)r.RequestContext.RouteData.Values["area"];
            this.Controller = (string)r.RequestContext.RouteData.Values["controller"];
            this.Action = (string)r.RequestContext.RouteData.Values["action"];

            var browserModel = new BrowserModel();
            browserModel.Beta = b.Beta;
            browserModel.Browser = b.Browser;
            browserModel.CanSendMail = b.CanSendMail;
            browserModel.Cookies = b.Cookies;
            browserModel.Crawler = b.Crawler;
            browserModel.EcmaScriptVersion = b.EcmaScriptVersion;
            browserModel.Frames = b.Frames;
            browserModel.HasBackButton = b.HasBackButton;
            browserModel.Id = b.Id;
            browserModel.InputType = b.InputType;
            browserModel.IsColor = b.IsColor;
            browserModel.IsMobileDevice = b.IsMobileDevice;
            browserModel.JavaApplets = b.JavaApplets;
            browserModel.JScriptVersion = b.JScriptVersion;
            browserModel.MajorVersion = b.MajorVersion;
            browserModel.MinorVersion = b.MinorVersion;
            browserModel.MobileManufacturer = b.MobileDeviceManufacturer;
            browserModel.MobileModel = b.MobileDeviceModel;
            browserModel.Platform = b.Platform;
            browserModel.Type = b.Type;
            browserModel.VBScript = b.VBScript;
            browserModel.Version = b.Version;
            browserModel.Win32 = b.Win32;
            this.ErrorId = DateTime.Now.TickBased().ToBase64();

            this.Browser = browserModel;

            this.DateCreated = DateTime.Now;



        }
        /// <summary>
        /// Entity key, derived from the local clock in the same way as LoggingModel.LoggingId.
        /// </summary>
        [Key]
        public string ErrorId { get; set; }
        public string Area { get; set; }
        public string Controller { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// The exception details are plain strings, so an exception must be turned into text before
        /// it is stored here.
        /// </summary>
        public string Source { get; set; }
        public string Error { get; set; }
        public string InnerException { get; set; }
        public string StackTrace { get; set; }
        public string Data { get; set; }
        public BrowserModel Browser { get; set; }

        public RequestModel Request { get; set; }

        /// <summary>
        /// Local time of capture; this model has no end time.
        /// </summary>
        public DateTime DateCreated { get; set; }
    }



}
