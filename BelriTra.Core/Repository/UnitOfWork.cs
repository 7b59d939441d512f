/*
 * Each unit of work makes its own database context when it is constructed. It hands out one
 * repository over that context, built on first access and reused afterwards. Repositories from the
 * same instance therefore share one context.
 */
using System;
using BelriTra.Core.Account;
using BelriTra.Core.Screen;

namespace BelriTra.Core.Repository
{
    public class UnitOfWorkScreen
    {
        private ScreenDb context = new ScreenDb();
        private GenericScreenRepository<ScreenData> _screenRepository;

        public GenericScreenRepository<ScreenData> screenRepository
        {
            get { return _screenRepository ?? (_screenRepository = new GenericScreenRepository<ScreenData>(context)); }
        }
    }

    public class UnitOfWorkAccount : IDisposable
    {
        private MembershipDb context = new MembershipDb();
        private GenericAccountRepository<Members> _memberRepository;

        public GenericAccountRepository<Members> MemberRepository
        {
            // Built lazily over the shared context; every later read returns the same instance.
            get { return _memberRepository ?? (_memberRepository = new GenericAccountRepository<Members>(context)); }
        }

        public void Dispose()
        {
            context.Dispose();
        }
    }
}
