/*
 * Plain data holder that pairs a Company string with a Key string and has no behaviour of its own.
 */
using System.Security.Cryptography;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Identity;
using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using System.Collections.Concurrent;

namespace EaInfoportT3.Models.Setup
{
    public class Licence
    {
        public string Company { get; set; }
        public string Key { get; set; }
    }
}
