// Stand-in for the native data loader (PowerLanguage.PLDataLoader.CDataLoader), the client of the
// data server that loads a request's bars. No data server is reachable here: a load brings no bars
// and never completes, so a caller that waits for the history times out as it would without a server.
using System;
using PowerLanguage.DataLoader;

namespace PowerLanguage.PLDataLoader
{
    public sealed class CDataLoader : IDataLoader, IDisposable
    {
        public IDataLoaderResult BeginLoadData(InstrumentDataRequest request, LoadDataCallback sink, object state)
        {
            return new Result(request, state);
        }

        public void EndLoadData(IDataLoaderResult result)
        {
        }

        public void Dispose()
        {
        }

        private sealed class Result : IDataLoaderResult
        {
            public Result(InstrumentDataRequest request, object state)
            {
                Request = request;
                State = state;
            }

            public bool IsCompleted { get { return false; } }
            public object State { get; private set; }
            public Bar[] Data { get { return null; } }
            public BarPriceLevels[] Data2 { get { return null; } }
            public TPOProfile[] TPOData { get { return null; } }
            public InstrumentDataRequest Request { get; private set; }
            public Bar? RTData { get; set; }
            public BarPriceLevels? RTData2 { get; set; }
            public TPOProfile? RTTPOData { get; set; }
            public StatusLineData? SLData { get; set; }
            public DataLoadedEvent Event { get { return DataLoadedEvent.None; } }
        }
    }
}
