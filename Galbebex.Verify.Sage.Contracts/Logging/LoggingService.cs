/*
 * Sets up NLog in its constructor to write every level from Trace to Fatal into an hourly file
 * under local application data, then forwards errors and messages to one static logger.
 */
using System;
using Galbebex.Verify.Sage.Contracts.Interfaces;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Galbebex.Verify.Sage.Contracts.Logging
{
    public class LoggingService : ILoggingService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        public LoggingService()
        {
            var config = new LoggingConfiguration();
            // All messages logged in the same clock hour share one file, named by day and hour
            // with minutes fixed at 00.
            var logfile = new FileTarget("logFile")
            {
                FileName = "${specialfolder:folder=LocalApplicationData}/VerifyLogs/${date:format=yyyyMMdd_HH00}.log", 
                Layout = "${longdate},${callsite},${message}"
            };



            config.AddRule(LogLevel.Trace, LogLevel.Fatal, logfile);
            LogManager.Configuration = config;

        }

        public void LogError(Exception ex)
        {
            Logger.Error(ex.ToString);
        }

        public void LogMessage(string message)
        {
            Logger.Info(message);
        }
    }

}
