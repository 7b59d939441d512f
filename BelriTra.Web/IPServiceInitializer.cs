/*
 * Fills a newly created IPServiceDb with one "Core" module category, three module groups under it,
 * and one demo module whose template is read from a file in the app's base directory. The base
 * class creates the database only when it is missing, so this seeding runs once per new database.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using BelriTra.Core.Inet;

namespace BelriTra.Web
{
    public class IPServiceInitializer : CreateDatabaseIfNotExists<IPServiceDb>
    {
        protected override void Seed(IPServiceDb context)
        {
            // Core
            var coreModuleCategoryId = Guid.NewGuid();
            var moduleCategories = new List<MopModuleCategory>
            {
                new MopModuleCategory
                {
                    Name = "Core",
                    MopModuleCategoryId = coreModuleCategoryId
                }
            };

            moduleCategories.ForEach(d => context.MopModuleCategory.Add(d));

            // Kept so the demo module can be placed in this group.
            var deviceConfigurationsGroupId = Guid.NewGuid();
            var moduleGroups = new List<MopModuleGroup>
            {
                new MopModuleGroup
                {
                    Name = "Device Configurations",
                    MopModuleGroupId = deviceConfigurationsGroupId,
                    MopModuleCategoryId = coreModuleCategoryId
                },
                new MopModuleGroup
                {
                    Name = "Service Configurations",
                    MopModuleGroupId = Guid.NewGuid(),
                    MopModuleCategoryId = coreModuleCategoryId
                },
                new MopModuleGroup
                {
                    Name = "Troubleshooting",
                    MopModuleGroupId = Guid.NewGuid(),
                    MopModuleCategoryId = coreModuleCategoryId
                }
            };

            moduleGroups.ForEach(g => context.MopModuleGroup.Add(g));

            // If this file is missing, ReadAllText throws before the save, so none of the staged
            // rows are written.
            var demo = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + @"App_Data\DataStore\Templates\Demo1.txt");

            // core mopmodules
            var modules = new List<MopModule> {
                    new MopModule
                    {
                        MopModuleId = Guid.NewGuid(),
                        DateCreated = DateTime.Now,
                        DateUpdated = DateTime.Now,
                        MopModuleGroupId = deviceConfigurationsGroupId,
                        Title = "Feature Demo 1",
                        Template = demo.Replace("\n", "\r\n")
                    },
                };

            modules.ForEach(m => context.MopModule.Add(m));

            // One call writes every staged row.
            context.SaveChanges();
        }
    }
}
