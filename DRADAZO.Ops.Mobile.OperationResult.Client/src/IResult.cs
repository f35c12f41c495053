/*
 * Common contract for an operation outcome: settable lists of errors and warnings plus read-only
 * flags summarising them, implemented by OperationResult<TResult>.
 */
using System.Collections.Generic;
using WelsaLin.CrossCutting.ComponentModel;

namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
    public interface IResult
    {
        bool IsSuccess { get; }

        List<ErrorResult> Errors { get; set; }

        bool HasErrors { get; }
        bool HasExceptions { get; }
        bool HasWarnings { get; }

        List<WarningResult> Warnings { get; set; }
    }
}
