/*
 * Exception filter attribute with an empty OnException body, which leaves the exception and the
 * result as they were.
 */
using System.Web.Mvc;


namespace BelriTra.Core.Filters
{
    public class LogErrorsAttribute : FilterAttribute, IExceptionFilter
    {
        void IExceptionFilter.OnException(ExceptionContext ctx)
        {
        }
    }
}
