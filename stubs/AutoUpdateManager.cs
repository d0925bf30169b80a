// Stands in for Sage's auto-update manager (Sage.Central.AutoUpdateManager), which is not to be had here.
using System;
using System.IO;
using System.Linq;

namespace Sage.Central.AutoUpdateManager
{
    public enum Command
    {
        ComponentAutoUpdate
    }

    public interface IEntity
    {
        Command Command { get; set; }
        string ProductId { get; set; }
        string Version { get; set; }
        string KeyFile { get; set; }
        string Culture { get; set; }
        string SerialNumber { get; set; }
        TimeSpan AutoUpdatePeriod { get; set; }
    }

    public class Entity : IEntity
    {
        public Command Command { get; set; }
        public string ProductId { get; set; }
        public string Version { get; set; }
        public string KeyFile { get; set; }
        public string Culture { get; set; }
        public string SerialNumber { get; set; }
        public TimeSpan AutoUpdatePeriod { get; set; }
    }

    public class AutoUpdateManager
    {
        public static AutoUpdateManager Instance { get; } = new AutoUpdateManager();

        static readonly string StorePath = Environment.GetEnvironmentVariable("AUM_STORE") ?? Path.Combine(Path.GetTempPath(), "aum-registrations.txt");

        public bool IsRegisteredForAutoUpdates(IEntity entity)
        {
            return File.Exists(StorePath) && File.ReadLines(StorePath).Any(line => line.Split('\t')[1] == entity.ProductId);
        }

        public void RegisterForAutoUpdates(IEntity entity)
        {
            File.AppendAllLines(StorePath, new[] { string.Join("\t", entity.Command, entity.ProductId, entity.Version, entity.KeyFile, entity.Culture, entity.SerialNumber, entity.AutoUpdatePeriod) });
        }
    }
}
