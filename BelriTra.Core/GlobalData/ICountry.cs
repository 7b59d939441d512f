/*
 * Declares a country contract: country code and name, currency code, number and name, a sort key,
 * and a flag URL. IsEnabled and Isdisabled are separate nullable flags, so either one can be null
 * independently.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

using BelriTra.Core.Helpers;


namespace BelriTra.Core.GlobalData
{
    public interface ICountry
    {
         string CtryCode { get; set; }
         string Ctry { get; set; }
         string CurrCode { get; set; }
         int? CurrNum { get; set; }
         string CurrName { get; set; }
         string SortKey { get; set; }
         string FlagUrl { get; set; }
         bool? IsEnabled { get; set; }
         bool? Isdisabled { get; set; }
       
    }

}
