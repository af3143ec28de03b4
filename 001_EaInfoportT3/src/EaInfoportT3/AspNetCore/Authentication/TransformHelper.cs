/*
 * Declares TransformHelper, an empty class whose only member is a parameterless constructor that
 * does nothing.
 */
using System.Security.Claims;
using System.Web;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Managers.UserActiveDirectory;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.AspNetCore.Authentication
{
	public class TransformHelper
	{
		public TransformHelper()
		{
		}
	}
}
