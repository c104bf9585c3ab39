// Part of the stand-in for the game's servers (stubs/GameServer).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    public class Account
    {
        public string Name;
        public string Password;
        public int Uid;
        /// <summary>Issued by the last web login; the gate accepts only this one.</summary>
        public string Token;
        /// <summary>Set once the account has entered the gate; its role is new before that.</summary>
        public bool HasRole;
        /// <summary>The device that created the account.</summary>
        public string DeviceId;
        public readonly List<string> Phones = new List<string>();
    }

    /// <summary>
    /// The login server's accounts, tokens and phone bindings, kept in memory. Result codes are the
    /// client's (NetManager.LoginAccountResult): 0 success, 1 failed, 2 mismatch, 3 no account.
    /// </summary>
    public class Accounts
    {
        /// <summary>How many accounts one phone may be bound to.</summary>
        public const int MaxAccountsPerPhone = 3;
        /// <summary>How many accounts one device may register.</summary>
        public const int MaxAccountsPerDevice = 3;

        private readonly Dictionary<string, Account> _byName = new Dictionary<string, Account>();
        private readonly Dictionary<int, Account> _byUid = new Dictionary<int, Account>();
        private readonly HashSet<string> _registeredPhones = new HashSet<string>();
        private int _nextUid = 10001;

        public Account Find(string name)
        {
            lock (this)
            {
                Account a;
                return name != null && _byName.TryGetValue(name, out a) ? a : null;
            }
        }

        public Account Create(string name, string password, string deviceId = null)
        {
            lock (this)
            {
                Account a = new Account { Name = name, Password = password, Uid = _nextUid++, DeviceId = deviceId };
                _byName[name] = a;
                _byUid[a.Uid] = a;
                return a;
            }
        }

        /// <summary>Account and password login: 0 with a fresh token, 3 unknown, 2 wrong password.</summary>
        public int Login(string name, string password, out Account account)
        {
            lock (this)
            {
                account = Find(name);
                if (account == null)
                {
                    return 3;
                }
                if (account.Password != password)
                {
                    return 2;
                }
                Issue(account);
                return 0;
            }
        }

        /// <summary>Finds or creates the device account; a new one gets a random password.</summary>
        public Account QuickLogin(string name, string deviceId, out bool isNew)
        {
            lock (this)
            {
                Account a = Find(name);
                isNew = a == null;
                return a ?? Create(name, RandomHex(8), deviceId);
            }
        }

        /// <summary>Issues a new token for the account and returns it.</summary>
        public string Issue(Account account)
        {
            lock (this)
            {
                account.Token = RandomHex(16);
                return account.Token;
            }
        }

        /// <summary>The gate's check: the uid has an account and the token is the one issued last.</summary>
        public Account CheckToken(int uid, string token)
        {
            lock (this)
            {
                Account a;
                if (_byUid.TryGetValue(uid, out a) && !string.IsNullOrEmpty(token) && a.Token == token)
                {
                    return a;
                }
                return null;
            }
        }

        public void BindPhone(string phone, Account account)
        {
            lock (this)
            {
                if (!account.Phones.Contains(phone))
                {
                    account.Phones.Add(phone);
                }
                _registeredPhones.Add(phone);
            }
        }

        /// <summary>
        /// The SMS code request's result (NetManager.RequestSmsCode): codeType 4 register, 0 bind,
        /// 1 forgotten password. 0 sent, 3 phone bound to too many accounts, 4 phone registered /
        /// already bound / account not bound to it, 5 device registered too many accounts,
        /// 6 account name taken, 1 failed.
        /// </summary>
        public int SmsCode(string phone, string username, string deviceId, int codeType)
        {
            lock (this)
            {
                if (string.IsNullOrEmpty(phone))
                {
                    return 1;
                }
                Account a = Find(username);
                int bound = 0;
                int registered = 0;
                foreach (Account each in _byUid.Values)
                {
                    if (each.Phones.Contains(phone))
                    {
                        bound++;
                    }
                    if (!string.IsNullOrEmpty(deviceId) && each.DeviceId == deviceId)
                    {
                        registered++;
                    }
                }
                switch (codeType)
                {
                    case 4:
                        if (a != null)
                        {
                            return 6;
                        }
                        if (_registeredPhones.Contains(phone))
                        {
                            return 4;
                        }
                        return registered >= MaxAccountsPerDevice ? 5 : 0;
                    case 0:
                        if (a == null)
                        {
                            return 1;
                        }
                        if (a.Phones.Contains(phone))
                        {
                            return 4;
                        }
                        return bound >= MaxAccountsPerPhone ? 3 : 0;
                    default:
                        if (a == null)
                        {
                            return 1;
                        }
                        return a.Phones.Contains(phone) ? 0 : 4;
                }
            }
        }

        private static string RandomHex(int bytes)
        {
            byte[] b = new byte[bytes];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(b);
            }
            StringBuilder sb = new StringBuilder();
            foreach (byte x in b)
            {
                sb.Append(x.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
