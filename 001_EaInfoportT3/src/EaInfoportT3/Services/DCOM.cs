/*
 * Keeps one EA automation Repository object for each repository row and creates them lazily. The
 * constructor loads the non-deleted repositories from InfoportDbContext and seeds EapList with an
 * empty slot for each Id. The indexer hands out a working object. If the slot is missing, null, or
 * fails a probe call, it creates a new RepositoryClass and then opens the file named in the
 * database row, always in that order. CheckInstances separately limits how many EA processes may
 * run compared with EAInfoportT3 processes.
 */
using Microsoft.AspNetCore.Http;
using EaInfoportT3.Data;
using EA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Diagnostics;
using Microsoft.EntityFrameworkCore;
using Calvovia.EA.Models;
using Microsoft.AspNetCore.Identity;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Services.Repository;
using Microsoft.Extensions.Internal;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace EaInfoportT3.Services
{   
    public class DCOM    
    {      
        private readonly ILogger _logger;
        private readonly IOptions<DcomOptions> _options;
        private List<Calvovia.AspNetCore.Identity.Repository> _repoList;
        private readonly InfoportDbContext _infoportDbContext;

        public Dictionary<int, EA.Repository> EapList { get; set; }
        public DCOM(ILogger<DCOM> logger, InfoportDbContext infoportDbContext, IOptions<DcomOptions> options,IServiceProvider provider)
		{
            _logger = logger;
			_options = options;
            _infoportDbContext = infoportDbContext;
            // Deleted repositories get no slot here, but the indexer still serves their ids,
            // because Instance assigns through the dictionary setter, which adds a missing key.
            _repoList = infoportDbContext.Repositories.Where(r => !r.IsDeleted).ToList();
            EapList = new Dictionary<int, EA.Repository>();
            foreach (var repo in _repoList)
            {
                EapList.Add(repo.Id, null);
            }
        }

        public EA.Repository this[int i]
        {
            get
            {
                // The order of checks matters: ContainsKey guards the null check, and RPC runs
                // only on a non-null entry because it dereferences EapList[i].
                if (!EapList.ContainsKey(i) || EapList[i] == null || !RPC(i))
                {
                    Instance(i);
                    OpenFile(i);
                    
                }                
                return EapList[i];
            }
        }

        /// <summary>
        /// Probes the object with a cheap call; any exception from GetProjectInterface counts as a
        /// broken connection, and the indexer then rebuilds the object.
        /// </summary>
        private bool RPC(int i)
        {
            try
            {
                EapList[i].GetProjectInterface();

                return true;
            }
            catch
            {
                return false;
            }
        }

        private void Instance(int i)
        {
            _logger.LogInformation("Instance Interop.EA starting");
            EapList[i] = new RepositoryClass();
            _logger.LogInformation("Instance Interop.EA finished");
        }

        /// <summary>
        /// Reads the file name and credentials fresh from the database by primary key. If no row is
        /// found, repo is null and the logging line throws. It needs a non-null slot, so Instance
        /// must run first.
        /// </summary>
        public void OpenFile(int i)
        {
            var repo = _infoportDbContext.Repositories.Find(i);

            _logger.LogInformation("OpenFile {EapFile} starting", repo.EapFile);
            _logger.LogTrace("File '{File}' Username '{Name}'", repo.EapFile, repo.EapUsername);

            // Set before opening so that EA does not raise its security login dialog inside this
            // server process.
            EapList[i].SuppressSecurityDialog = true;

            // An empty username opens the file plainly; otherwise OpenFile2 passes the stored
            // username and password.
            if (String.IsNullOrEmpty(repo.EapUsername))
            {                
                EapList[i].OpenFile(repo.EapFile);
            }
            else
            {                
                EapList[i].OpenFile2(repo.EapFile, repo.EapUsername, repo.EapPassword);
            }
            _logger.LogInformation("OpenFile {EapFile} finished", repo.EapFile);

        }
        

        /// <summary>
        /// A limit of 0 turns the check off. Example: with 2 EAInfoportT3 processes and a limit of
        /// 3, up to 6 EA processes are allowed; a 7th causes every EA process on the machine to be
        /// killed, including those opened by other instances.
        /// </summary>
        public void CheckInstances()
        {
            if (_options.Value.MaximumDcomInstances == 0)
            {
                return;
            }

            var p = Process.GetProcessesByName("EAInfoportT3");

            Process[] processes = Process.GetProcessesByName("EA");
            if (processes.Length > p.Length * _options.Value.MaximumDcomInstances)
            {
                _logger.LogError("Too many DCOMs");
                foreach (var process in processes)
                {
                    process.Kill();
                }
            }
        }
    }
}
