/*
 * Writes every unhandled Web API exception to an NLog logger at Error level. ShouldLog returns
 * true, so LogAsync runs for each exception and then hands off to the base implementation.
 * MyLogger has no members.
 */
using System.Web.Http.ExceptionHandling;

namespace DrameNo.App_Start
{
    public class MyLogger
    {
    }

    class TraceExceptionLogger : ExceptionLogger
    {
        private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
       
        public override void Log(ExceptionLoggerContext context)
        {
            base.Log(context);
        }

        public override System.Threading.Tasks.Task LogAsync(ExceptionLoggerContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Logs the exception object itself, so the logger's layout decides how much of it is
            // written.
            _logger.Error(context.ExceptionContext.Exception);
            return base.LogAsync(context, cancellationToken);
        }

        /// <summary>
        /// Returning true for every context means no exception is filtered out here.
        /// </summary>
        public override bool ShouldLog(ExceptionLoggerContext context)
        {
            return true;
        }
    }

}
