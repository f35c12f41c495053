/*
 * Writes one Trace.TraceError line describing an ErrorResult through a fluent setup: construct
 * with a non-null error, optionally chain For, WithMember and WithAdditionalData, then call
 * Create. The chained methods only store state on this instance and return it, so their order
 * among themselves does not matter, but each must come before Create to take effect. Source and
 * member start as empty strings, so unset values print as empty brackets.
 */
using System;
using System.Diagnostics;
using DRADAZO.Ops.Mobile.OperationResult.Client.Helpers;
using WelsaLin.CrossCutting.ComponentModel;

namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
    public class ErrorTrace
    {
        private readonly ErrorResult _error;

        private bool _includeAdditionalData;
        private string _member = "";
        private string _source = "";

        public ErrorTrace(ErrorResult error)
        {
            // Throws ArgumentNullException for a null error, so later calls read _error without
            // checking it.
            SentinelHelper.ArgumentNull(error, nameof(error));

            _error = error;
        }

        public ErrorResult GetUnderlyingError()
        {
            return _error;
        }

        public ErrorTrace For(string source)
        {
            _source = source;

            return this;
        }

        public ErrorTrace WithAdditionalData()
        {
            _includeAdditionalData = true;

            return this;
        }

        public ErrorTrace WithMember(string member)
        {
            _member = member;

            return this;
        }

        public void Create()
        {
            // An attached exception takes precedence over code and message, e.g. "[Sync][Load] Ex:
            // System.TimeoutException: <message>", with the stack trace on the next line.
            if (_error.Exception != null)
            {
                // Additional data goes on its own line after the stack trace, and a null value
                // prints as "-".
                if (_includeAdditionalData)
                    Trace.TraceError("[{0}][{1}] Ex: {2}: {3}{4}{5}{6}Additional: {7}", _source, _member,
                        _error.Exception.GetType().FullName, _error.Exception.Message, Environment.NewLine,
                        _error.Exception.StackTrace, Environment.NewLine, _error.AdditionalData ?? "-");
                else
                    Trace.TraceError("[{0}][{1}] Ex: {2}: {3}{4}{5}", _source, _member,
                        _error.Exception.GetType().FullName, _error.Exception.Message, Environment.NewLine,
                        _error.Exception.StackTrace);
            }
            else
            {
                // Without an exception, the code appears in parentheses before the message, e.g.
                // code 404 gives "[src][m] Error: (404) <message>".
                if (_includeAdditionalData)
                    Trace.TraceError("[{0}][{1}] Error: ({2}) {3}{4}Additional: {5}", _source, _member,
                        _error.Code, _error.Message, Environment.NewLine, _error.AdditionalData ?? "-");
                else
                    Trace.TraceError("[{0}][{1}] Error: ({2}) {3}", _source, _member, _error.Code, _error.Message);
            }
        }
    }
}
