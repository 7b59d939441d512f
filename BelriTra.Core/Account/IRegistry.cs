/*
 * Declares the contract for a registry entry: a user's Guid, screen name, country code, layout
 * string, and two flags for active and priority status.
 */
using System;
using System.Web.Mvc;
using System.Web.UI;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Data.Entity;
using System.Net.Mail;

namespace BelriTra.Core.Account
{
    public interface IRegistry
    {
        Guid UserId { get;set; } 
        string ScreenName { get;set; }
        string CountryCode { get;set; } 
        string LayOut { get;set; } 
        bool IsActive { get;set; } 
        bool IsPriority { get;set; } 
    }
}
