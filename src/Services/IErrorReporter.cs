using System;

namespace Cyteno.Emaroo.Services
{
    /// <summary>
    /// Shows a problem to the user.
    /// </summary>
    public interface IErrorReporter
    {
        void ReportProblem(string message);

        void ReportProblem(string message, Exception exception);
    }
}
