/*
 * Maps drive I: with net use, using the user name and password stored in StaticEntities, which
 * must be set before this call.
 */
using CE.Common;
using CE.Entities;
using CE.EnumAndConstants;
using CE.Interface;

namespace CE.Implementation
{
    public class MapDrive : IMapDrive
    {
        public bool MapNetworkDrive()
        {
            return ProcessHelper.Execute(Constants.NetCommand, string.Format(Constants.MapDriveArguments, StaticEntities.Password, StaticEntities.Username));
        }
    }
}
