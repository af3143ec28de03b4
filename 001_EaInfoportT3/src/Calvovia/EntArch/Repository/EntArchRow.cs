using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EaInfoportT3.Data;
using EaInfoportT3.Models;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.EntArch.Repository.Entity
{
    /// <summary>
    /// One row of the EA repository seen through the EntArch layer. Values are set on the row and
    /// written by UpdateAsync; a row whose key changed (a detail row is keyed by its name) replaces
    /// the stored one. The work is done before the task is returned, so a caller that does not
    /// wait for it can use the context again at once.
    /// </summary>
    public abstract class EntArchRow : EntArchWhatever
    {
        private CloneableObject _stored;

        protected EntArchRow(RepositoryDbContext context, CloneableObject row)
        {
            Context = context;
            RowObject = row;
            _stored = (CloneableObject)row.Clone();
        }

        internal RepositoryDbContext Context { get; }

        internal CloneableObject RowObject { get; }

        public virtual Task UpdateAsync()
        {
            lock (Context)
            {
                var key = Context.Model.FindEntityType(RowObject.GetType())!.FindPrimaryKey()!.Properties;
                if (key.Any(p => !Equals(p.PropertyInfo!.GetValue(RowObject), p.PropertyInfo.GetValue(_stored))))
                {
                    Context.Remove(_stored);
                    Context.Add(RowObject);
                }
                else
                {
                    Context.Update(RowObject);
                }

                Save();
            }

            return Task.CompletedTask;
        }

        public virtual Task DeleteAsync()
        {
            lock (Context)
            {
                Context.Remove(_stored);
                Save();
            }

            return Task.CompletedTask;
        }

        private void Save()
        {
            try
            {
                Context.SaveChanges();
            }
            finally
            {
                Context.ChangeTracker.Clear();
            }

            _stored = (CloneableObject)RowObject.Clone();
        }

        /// <summary>
        /// Inserts a new row with the next free id (the seeded tables hold explicit ids).
        /// </summary>
        internal static void Insert<TRow>(RepositoryDbContext context, TRow row, Expression<Func<TRow, int>> id, Action<TRow, int> setId)
            where TRow : class
        {
            lock (context)
            {
                var set = context.Set<TRow>();
                setId(row, (set.Any() ? set.Max(id) : 0) + 1);
                context.Add(row);
                try
                {
                    context.SaveChanges();
                }
                finally
                {
                    context.ChangeTracker.Clear();
                }
            }
        }

        /// <summary>
        /// Inserts a new row whose key is made of its values (detail rows).
        /// </summary>
        internal static void Insert<TRow>(RepositoryDbContext context, TRow row) where TRow : class
        {
            lock (context)
            {
                context.Add(row);
                try
                {
                    context.SaveChanges();
                }
                finally
                {
                    context.ChangeTracker.Clear();
                }
            }
        }

        internal static string NewGuid() => "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
    }
}
