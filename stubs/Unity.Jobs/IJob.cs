// Stand-in placeholder for namespace Unity.Jobs: the game has `using Unity.Jobs;` but uses
// nothing from it, so one job interface is enough for the namespace to exist.
namespace Unity.Jobs {
    public interface IJob {
    }
}
