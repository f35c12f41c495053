/*
 * Pins down the OperationResult<T> rules that callers depend on. Each test builds results from
 * literal values through the static Success and Error factories, or maps a client result with
 * ToFrameworkModel, then checks IsSuccess, Data, Errors and Warnings. The tests share no state and
 * can run in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.CrossCutting.ComponentModel.OperationResult.Mapping;
using Xunit;
using ClientResult = DRADAZO.Ops.Mobile.OperationResult.Client;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The rules of the application's OperationResult that the repositories, use cases and view
    /// models rely on: success means no errors, data travels only with success, errors carry over
    /// unchanged when one result is turned into another.
    /// </summary>
    public class OperationResultTests
    {
        [Fact]
        public void Success_CarriesDataAndWarnings_AndWarningsNeverMakeItFail()
        {
            // The warning's first argument is its code and the second its message, as the client
            // result type defines them.
            var warning = new ClientResult.WarningResult(3, "low stock");

            var plain = OperationResult<int>.Success(42);
            var warned = OperationResult<int>.Success(7, new[] { warning });

            Assert.True(plain.IsSuccess);
            Assert.Equal(42, plain.Data);
            Assert.False(plain.HasErrors);
            Assert.False(plain.HasWarnings);

            // A result that carries a warning still succeeds, because success depends only on
            // whether there are errors.
            Assert.True(warned.IsSuccess);
            Assert.Equal(7, warned.Data);
            Assert.Same(warning, Assert.Single(warned.Warnings));
        }

        [Fact]
        public void Error_FromAnErrorOrAnException_FailsWithoutData()
        {
            // The null third argument means no exception is attached, so HasExceptions stays
            // false.
            var fromError = OperationResult<string>.Error(new ErrorResult("no connection", 503, null));
            var exception = new InvalidOperationException("boom");
            var fromException = OperationResult<string>.Error(exception);

            Assert.False(fromError.IsSuccess);
            Assert.Null(fromError.Data);
            var error = Assert.Single(fromError.Errors);
            Assert.Equal(("no connection", 503), (error.Message, error.Code));
            Assert.False(fromError.HasExceptions);

            Assert.False(fromException.IsSuccess);
            Assert.Null(fromException.Data);
            var exceptionError = Assert.Single(fromException.Errors);
            // An error built from an exception takes the exception's Message and HResult as its
            // message and code, and it keeps the exception itself, which sets HasExceptions.
            Assert.Equal(("boom", exception.HResult), (exceptionError.Message, exceptionError.Code));
            Assert.Same(exception, exceptionError.Exception);
            Assert.True(fromException.HasExceptions);
        }

        [Fact]
        public void Errors_CarryOverToAResultOfAnotherType_InOrder_AndListOneLineEach()
        {
            var failed = OperationResult<List<string>>.Error(new[]
            {
                new ErrorResult("first", 1, null),
                new ErrorResult("second", 2, null)
            });

            // The pattern every repository uses to pass a failure up as another result type.
            var passedUp = OperationResult<bool>.Error(failed.Errors);

            Assert.False(passedUp.IsSuccess);
            // The errors come across in their original order: first, then second.
            Assert.Equal(new[] { "first", "second" }, passedUp.Errors.Select(e => e.Message));
            // With includeErrorCode, AsStringBuilder writes one "code: message" line per error, so
            // code 1 with "first" becomes "1: first". RemoveEmptyEntries drops any empty piece,
            // such as one after a final newline.
            Assert.Equal(
                new[] { "1: first", "2: second" },
                passedUp.Errors.AsStringBuilder(includeErrorCode: true).ToString()
                    .Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void Error_WithNoErrorsToCarry_IsASuccess()
        {
            // Success is decided by the error list alone, so passing up an empty list fails nothing.
            var passedUp = OperationResult<bool>.Error(new List<ErrorResult>());

            // This holds even though the result was made through Error, so code that passes errors
            // up has to check that the list is not empty.
            Assert.True(passedUp.IsSuccess);
            Assert.Empty(passedUp.Errors);
        }

        [Fact]
        public void ToFrameworkModel_MovesTheClientValueToData_KeepingErrorsAndWarnings()
        {
            var warning = new ClientResult.WarningResult(1, "partial");
            // The client success carries both a value and a warning, so the mapping is checked for
            // both.
            var clientSuccess = ClientResult.OperationResult<string>.Success("payload", new[] { warning });
            var clientError = ClientResult.OperationResult<string>.Error(new ErrorResult("denied", 403, null));

            var success = clientSuccess.ToFrameworkModel();
            var failure = clientError.ToFrameworkModel();

            // The mapped result holds the same warning instance, not a copy of it.
            Assert.True(success.IsSuccess);
            Assert.Equal("payload", success.Data);
            Assert.Same(warning, Assert.Single(success.Warnings));

            Assert.False(failure.IsSuccess);
            Assert.Null(failure.Data);
            // The mapped failure keeps the client error's code, here 403, and has no data.
            Assert.Equal(403, Assert.Single(failure.Errors).Code);

            // A missing reply (JSON null) throws, which the API handler turns into an error result.
            Assert.Throws<NullReferenceException>(() => ((ClientResult.OperationResult<string>)null).ToFrameworkModel());
        }
    }
}
