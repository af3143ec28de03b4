/*
 * Turns a COM exception into error text by returning the exception's own message unchanged, with
 * no lookup or translation.
 */
using System;
using System.Runtime.InteropServices;

namespace Calvovia.AspNetCore.Model
{
    public static class ModelDcomErrorVocabulary
    {
        public static String TranslateError(COMException exception)
        {
            String result;

            String hexCode = exception.Message;
            result = exception.Message;

            return result;
        }
    }
}
