/*
 * Exposes three time-zone lookups: all time zones, one actor's by id, or those of a list of
 * actors. Each runs its own command through the base ExecuteCommand and returns that command's
 * Result.
 */
namespace VelroVik.Dorranix.SmartClient.Processes
{
    using System;
    using ValnoNia.Domain;
    using VelroVik.Framework.Business;
    using System.Collections.Generic;
    using ValnoNia.Domain.Dto;
    using VelroVik.Dorranix.SmartClient.Commands;

    public class TimeZoneDetectorProcess : CrudProcess<Object>
    { 
         public List<ActorTimeZone> GetAll()
         {
               return base.ExecuteCommand<GetAllTimeZones>(new GetAllTimeZones()).Result;
         }

         public ActorTimeZone GetByActor(Int32 actorId)
         {
             return base.ExecuteCommand<GetTimeZonesByActor>(new GetTimeZonesByActor(actorId)).Result;
         }

         public List<ActorTimeZone> GetByActors(List<Int32> actorIds)
         {
             return base.ExecuteCommand<GetTimeZonesByActors>(new GetTimeZonesByActors(actorIds)).Result;
         }
     
    }
}
