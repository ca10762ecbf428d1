// Windows の Windows.Services.Store / Windows.Foundation（アプリストア）の代わり。
// StoreLicenseStatusService が呼ぶメンバーだけ。何も購入していない利用者へのストアの答え
// （アドオンのライセンスがないアプリライセンス、操作はすぐに完了）を返す。
// アドオンやストアの失敗は、テスト自身の呼び出し（SetTestAnswer）だけが設定できる。
using System.Collections.Generic;

namespace Windows.Foundation
{
    public enum AsyncStatus { Started = 0, Completed = 1, Canceled = 2, Error = 3 }

    public interface IAsyncInfo
    {
        AsyncStatus Status { get; }
    }

    public interface IAsyncOperation<TResult> : IAsyncInfo
    {
        TResult GetResults();
    }
}

namespace Windows.Services.Store
{
    using Windows.Foundation;

    public sealed class StoreLicense
    {
        internal StoreLicense(bool isActive) { IsActive = isActive; }
        public bool IsActive { get; }
    }

    public sealed class StoreAppLicense
    {
        internal StoreAppLicense(IReadOnlyDictionary<string, StoreLicense> addOnLicenses) { AddOnLicenses = addOnLicenses; }
        public IReadOnlyDictionary<string, StoreLicense> AddOnLicenses { get; }
    }

    public sealed class StoreContext
    {
        static readonly Dictionary<string, StoreLicense> addOns = new Dictionary<string, StoreLicense>();
        static AsyncStatus answer = AsyncStatus.Completed;

        public static StoreContext GetDefault() => new StoreContext();

        /// <summary>テスト専用：有効なアドオンの有無と、ストアの呼び出しの結果を決める。</summary>
        public static void SetTestAnswer(bool activeAddOn, AsyncStatus status = AsyncStatus.Completed)
        {
            addOns.Clear();
            if (activeAddOn) addOns["subscription"] = new StoreLicense(true);
            answer = status;
        }

        public IAsyncOperation<StoreAppLicense> GetAppLicenseAsync()
            => new Operation(answer, new StoreAppLicense(new Dictionary<string, StoreLicense>(addOns)));

        sealed class Operation : IAsyncOperation<StoreAppLicense>
        {
            readonly StoreAppLicense result;
            public Operation(AsyncStatus status, StoreAppLicense result) { Status = status; this.result = result; }
            public AsyncStatus Status { get; }
            /// <summary>
            /// In this stub, GetResults returns the license whatever Status holds, unlike a WinRT
            /// operation, whose results can be read only once it has completed.
            /// </summary>
            public StoreAppLicense GetResults() => result;
        }
    }
}
