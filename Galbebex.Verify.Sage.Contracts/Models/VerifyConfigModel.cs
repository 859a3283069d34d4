/*
 * Holds the endpoint address; it stays null until something assigns it.
 */
using System;

namespace Galbebex.Verify.Sage.Contracts.Models
{
    public class VerifyConfigModel
    {
        public Uri VerifyEndPoint { get; set; }      
    }
}
