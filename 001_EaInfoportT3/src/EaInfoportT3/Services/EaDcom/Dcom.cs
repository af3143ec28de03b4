/*
 * Keeps one Enterprise Architect automation instance per repository id and opens that repository's
 * model file from its database row. The indexer probes a cached instance with RPC. When the probe
 * fails or no instance exists, it calls Instance and then OpenFile, which works on the entry that
 * Instance has just stored. A damaged instance is shut down on a background task. CheckInstances
 * counts EA processes machine-wide and kills them when there are too many.
 */
using System.Diagnostics;
using EA;
using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;
using EaInfoportT3.Models;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using EaInfoportT3.Models.Repository;

namespace EaInfoportT3.Services.EaDcom
{
    public class Dcom
    {
        private readonly ILogger _logger;
        private readonly InfoportDbContext _infoportDbContext;
        private readonly Dictionary<int, EA.Repository> EapList;

        public Dcom(ILogger<Dcom> logger, InfoportDbContext infoportDbContext)
        {
            _logger = logger;
            _infoportDbContext = infoportDbContext;
            EapList = new Dictionary<int, EA.Repository>();
        }

        public EA.Repository this[int repoId]
        {
            get
            {
                _logger.LogTrace("Ensure DCOM instance for Repository {id}", repoId);
                // Fast path without the lock, for a cached instance that answers the probe.
                if (EapList.ContainsKey(repoId) && EapList[repoId] != null && RPC(repoId)) return EapList[repoId];
                // Remembers the instance seen before locking, so the code inside the lock can tell
                // whether another caller replaced it.
                var stale = EapList.ContainsKey(repoId) ? EapList[repoId] : null;
                lock (EapList)
                {
                    // Clears the entry only if it is missing or still the stale one, so an
                    // instance another caller has just rebuilt is reused.
                    if (!EapList.ContainsKey(repoId) || EapList[repoId] == stale) EapList[repoId] = null;
                    _logger.LogDebug("Regenerate DCOM instance for Repository {id}", repoId);
                    if (EapList[repoId] == null)
                    {
                        Instance(repoId);
                        OpenFile(repoId);
                    }
                }

                // Can be null when OpenFile could not open the model file.
                return EapList[repoId];
            }
            set { EapList[repoId] = value; }
        }

        /// <summary>
        /// Liveness probe: any exception from GetProjectInterface counts as a dead instance and
        /// gives false.
        /// </summary>
        private bool RPC(int repoId)
        {
            try
            {
                EapList[repoId].GetProjectInterface();
                return true;
            }
            catch
            {
                try
                {
                    // Captured locally so the background shutdown targets the damaged instance
                    // even after the dictionary entry is replaced.
                    var damaged = EapList[repoId];
                    Task.Run(() =>
                    {
                        _logger.LogWarning("Instance Interop.EA for Repository {id} is damaged and will be removed",
                            repoId);
                        damaged.CloseFile();
                        damaged.Exit();
                        _logger.LogWarning("Instance Interop.EA for Repository {id} was removed", repoId);
                    });
                }
                catch (Exception e)
                {
                    _logger.LogError(e.Message);
                }

                return false;
            }
        }

        private void Instance(int repoId)
        {
            _logger.LogInformation("Instance Interop.EA for Repository {id} starting", repoId);
            EapList[repoId] = new RepositoryClass();
            _logger.LogInformation("Instance Interop.EA for Repository {id} finished", repoId);
        }

        private void OpenFile(int repoId)
        {
            var repo = _infoportDbContext.Repositories.AsNoTracking()
                .First(r => r.Id.Equals(repoId));
            _logger.LogInformation("OpenFile {file} starting", repo.EapFile);
            EapList[repoId].SuppressSecurityDialog = true;
            var fileopen = String.IsNullOrEmpty(repo.EapUsername)
                ? EapList[repoId].OpenFile(repo.EapFile)
                : EapList[repoId].OpenFile2(repo.EapFile, repo.EapUsername, repo.EapPassword);
            _logger.LogInformation("OpenFile {file} finished", repo.EapFile);
            if (!fileopen)
            {
                // A failed open shuts the new instance down and leaves a null entry, which the
                // next indexer access treats as missing and retries.
                EapList[repoId].Exit();
                EapList[repoId] = null;
                _logger.LogError("OpenFile {file} failed", repo.EapFile);
            }
        }

        public void CheckInstances(int repoCount, int maxDcomInstances)
        {
            if (maxDcomInstances==0)
                return;
            var infoports = Process.GetProcessesByName("EAInfoportT3");
            var dcoms = Process.GetProcessesByName("EA");

            _logger.LogDebug("{inf} Infoport instances, {repos} Repositories in this Instance, {max} maxDcomInstances. {dc} running DCOMs", infoports.Length, repoCount, maxDcomInstances, dcoms.Length);
            // Zero disables the check. The limit is infoport processes × repositories ×
            // maxDcomInstances; e.g. 2 × 3 × 2 = 12, so 13 running EA processes trigger the kill.
            if (dcoms.Length <= infoports.Length * repoCount * maxDcomInstances) return;

            _logger.LogError("Too many ({length}) DCOMs", dcoms.Length);
            // Kills each process named EA, not only the surplus; a failed kill is logged and the
            // loop goes on.
            foreach (var p in dcoms)
            {
                try
                {
                    p.Kill();
                    _logger.LogError("DCOM {id} killed", p.Id);
                }
                catch (Exception e)
                {
                    _logger.LogError("{e}", e.Message);
                }
            }
        }
    }
}
