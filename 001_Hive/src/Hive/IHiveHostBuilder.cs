/*
 * Fluent setup contract for the host. Every Add and Include method returns the builder, so calls
 * chain while they collect plugins, ordinary and locked join point definitions, aspects, storages
 * and storage file definitions. Each Add kind has a params-array overload and an IEnumerable
 * overload, so both inline lists and existing sequences fit. BuildAndRun returns void, so it ends
 * the fluent chain.
 */
using System;
using System.Collections.Generic;
using Hive.AopParadigm;
using Hive.IO.Storages;

namespace Hive
{
    public interface IHiveHostBuilder
    {
        IHiveHostBuilder AddPlugin(IHivePlugin plugin);
        IHiveHostBuilder Include(Action<IHiveHostBuilder> action);
        /// <summary>
        /// This overload pairs the action with a predicate over the same builder.
        /// </summary>
        IHiveHostBuilder Include(Predicate<IHiveHostBuilder> predicate, Action<IHiveHostBuilder> action);

        IHiveHostBuilder AddAopJoinPoints(params IAopJoinPointDefinition[] joinPointDefinitions);
        IHiveHostBuilder AddAopJoinPoints(IEnumerable<IAopJoinPointDefinition> joinPointDefinitions);
        IHiveHostBuilder AddAopLockedJoinPoints(params IAopJoinPointDefinition[] joinPointDefinitions);
        IHiveHostBuilder AddAopLockedJoinPoints(IEnumerable<IAopJoinPointDefinition> joinPointDefinitions);
        IHiveHostBuilder AddAopAspects(params IAopAspect[] aspects);
        IHiveHostBuilder AddAopAspects(IEnumerable<IAopAspect> aspects);
        IHiveHostBuilder AddStorages(params IStorage[] storages);
        IHiveHostBuilder AddStorages(IEnumerable<IStorage> storages);
        IHiveHostBuilder AddStorageFileDefinitions(params IStorageFileDefinition[] fileDefinitions);
        IHiveHostBuilder AddStorageFileDefinitions(IEnumerable<IStorageFileDefinition> fileDefinitions);
        void BuildAndRun();
    }
} // namespace Hive
