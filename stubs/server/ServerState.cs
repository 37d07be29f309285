// Stand-in for the insurer's back end (not available): its data, held in memory and seeded from seed.json.
// Every route reads and changes this state; a test reaches it through app.Services.GetRequiredService<ServerState>()
// to read what the server stored (SMS codes, panics, claims, chats, licences) and to act as the call-centre agent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace DorvoRix.Server
{
    public class Tenant
    {
        public int Id { get; set; }
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public string ClientCode { get; set; }
        public string AboutHtml { get; set; }
    }

    public class ServiceAccount
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class CallCentreAgent
    {
        public string AgentId { get; set; }
        public string AgentName { get; set; }
    }

    public class Product
    {
        public int ProgrammeId { get; set; }
        public int ProgrammeProductId { get; set; }
        public int ProductId { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public string InfoHtml { get; set; }
        public string TermsHtml { get; set; }
        public string DescriptionHtml { get; set; }
        public string ShortDescriptionHtml { get; set; }
    }

    /// <summary>A member or a dependant; both log in and share one id space (User.Id in the app).</summary>
    public class Member
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string IdNumber { get; set; }
        public string Gender { get; set; }
        public string Mobile { get; set; }
        public string AlternateNumber { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string AvatarUrl { get; set; }
        public bool IsDependant { get; set; }
        public int MainMemberId { get; set; }
        public string Relationship { get; set; }
        public List<int> ProgrammeIds { get; set; } = new();
        public string PolicyNumber { get; set; }
    }

    public class Vehicle
    {
        public string MakeAndModel { get; set; }
        public string RegNumber { get; set; }
        public string VinNumber { get; set; }
    }

    public class CoverItem
    {
        public double? RiskPayment { get; set; }
        public double? SumInsured { get; set; }
        public string ItemDescription1 { get; set; }
        public string ItemDescription2 { get; set; }
        public string ItemDescription3 { get; set; }
        public string ItemDescription4 { get; set; }
        public string ItemDescription5 { get; set; }
    }

    public class PolicyItem
    {
        public string CoverType { get; set; }
        public List<CoverItem> Items { get; set; } = new();
    }

    /// <summary>A policy as one policy admin system (Tial, Nimbus or Cardinal360) holds it.</summary>
    public class Policy
    {
        public string AdminSystem { get; set; }
        public int MemberId { get; set; }
        public string InsurerName { get; set; }
        public string ProductName { get; set; }
        public string PolicyType { get; set; }
        public string PolicyNo { get; set; }
        public string OriginalInceptionDate { get; set; }
        public string AnualRenewalDate { get; set; }
        public string PolicyStatus { get; set; }
        public double? TotalPayment { get; set; }
        public string PolicyMasterGuid { get; set; }
        public string Frequency { get; set; }
        public string RiskAddress { get; set; }
        public string Excess { get; set; }
        public List<Vehicle> Vehicles { get; set; } = new();
        public List<PolicyItem> PolicyItems { get; set; } = new();
    }

    public class DriversLicence
    {
        public int Id { get; set; }
        public int MemberId { get; set; }
        public int DependantId { get; set; }
        public string IdNumber { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Gender { get; set; }
        public string DriverRestrictions1 { get; set; }
        public string DateOfBirth { get; set; }
        public string CertificateNumber { get; set; }
        public string CountryOfIssue { get; set; }
        public string IssueNumber { get; set; }
        public string ValidFrom { get; set; }
        public string ValidTo { get; set; }
        public string PdpCategory { get; set; }
        public string PdpValidTo { get; set; }
        public string Class1VehicleCode { get; set; }
        public string Class1VehicleRestrictions { get; set; }
        public string Class1FirstIssueDate { get; set; }
        public string Class2VehicleCode { get; set; }
        public string Class2VehicleRestrictions { get; set; }
        public string Class2FirstIssueDate { get; set; }
        public string Class3VehicleCode { get; set; }
        public string Class3VehicleRestrictions { get; set; }
        public string Class3FirstIssueDate { get; set; }
    }

    public class VehicleLicence
    {
        public int Id { get; set; }
        public int MemberId { get; set; }
        public int DependantId { get; set; }
        public string ControlNumber { get; set; }
        public string LicenceNumber { get; set; }
        public string RegisterNumber { get; set; }
        public string VehicleDescription { get; set; }
        public string VehicleMake { get; set; }
        public string SeriesName { get; set; }
        public string VehicleColour { get; set; }
        public string VinNumber { get; set; }
        public string EngineNumber { get; set; }
        public string ExpiryDate { get; set; }
        public string VehicleYear { get; set; }
    }

    public class PanicRecord
    {
        public int Id { get; set; }
        public DateTime ReceivedAt { get; set; }
        public int UserId { get; set; }
        /// <summary>The member the panic was matched to (by user id, else by mobile number); 0 if none.</summary>
        public int MemberId { get; set; }
        public string MobileNumber { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public string Lat { get; set; }
        public string Lng { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public string TenantId { get; set; }
    }

    public class ClaimRecord
    {
        public int Id { get; set; }
        public string ReferenceNumber { get; set; }
        public DateTime ReceivedAt { get; set; }
        public string Type { get; set; }
        public int LossType { get; set; }
        public string ClientCode { get; set; }
        public int TenantId { get; set; }
        public int SchemeId { get; set; }
        public int SchemeProgrammeId { get; set; }
        public int MemberId { get; set; }
        public string PolicyNumber { get; set; }
        /// <summary>The claim's details (the JSON the app put in ClaimRequest), parsed.</summary>
        public JsonObject Details { get; set; }
    }

    public class ChatMessage
    {
        /// <summary>"A" for the agent, "M" for the member.</summary>
        public string Type { get; set; }
        public string Text { get; set; }
        public DateTime SentAt { get; set; }
        public string SenderId { get; set; }
        public string SenderName { get; set; }
        public bool Delivered { get; set; } = true;
    }

    public class ChatSession
    {
        public int Id { get; set; }
        public int MemberId { get; set; }
        public string MemberMobile { get; set; }
        public string Lat { get; set; }
        public string Lng { get; set; }
        public DateTime StartedAt { get; set; }
        public DateTime? EndedAt { get; set; }
        public string AgentId { get; set; }
        public string AgentName { get; set; }
        public List<ChatMessage> Messages { get; set; } = new();
        public bool IsOpen => EndedAt == null;
    }

    public class SmsRecord
    {
        public DateTime SentAt { get; set; }
        public int MemberId { get; set; }
        public string To { get; set; }
        public string Text { get; set; }
        public string Code { get; set; }
    }

    public class OtpRecord
    {
        public string Code { get; set; }
        public int MemberId { get; set; }
        public DateTime ExpiresAt { get; set; }
    }

    public class IssuedToken
    {
        public string AccessToken { get; set; }
        public string Subject { get; set; }
        public int MemberId { get; set; }
        public DateTime ExpiresAt { get; set; }
    }

    public class MediaFile
    {
        public string Path { get; set; }
        public string ContentType { get; set; }
        public byte[] Bytes { get; set; }
    }

    public class ServerState
    {
        private readonly object gate = new();
        private int nextPersonId;
        private int nextLicenceId;
        private int nextPanicId = 1;
        private int nextClaimId = 3001;
        private int nextChatId;
        private int nextMediaId = 1;

        public Tenant Tenant { get; private set; }
        public CallCentreAgent CallCentre { get; private set; }
        public TimeSpan OtpLifetime { get; set; } = TimeSpan.FromMinutes(5);
        public TimeSpan TokenLifetime { get; set; } = TimeSpan.FromHours(24);
        /// <summary>How often an idle chat socket gets a keep-alive frame (the app reconnects after 30 s of silence).</summary>
        public TimeSpan ChatKeepAliveInterval { get; set; } = TimeSpan.FromSeconds(20);

        private List<ServiceAccount> serviceAccounts = new();
        private List<Product> products = new();
        private List<Member> members = new();
        private List<Policy> policies = new();
        private List<DriversLicence> driversLicences = new();
        private List<VehicleLicence> vehicleLicences = new();
        private List<ChatSession> chatSessions = new();
        private readonly List<PanicRecord> panics = new();
        private readonly List<ClaimRecord> claims = new();
        private readonly List<SmsRecord> sms = new();
        private readonly List<OtpRecord> otps = new();
        private readonly List<IssuedToken> tokens = new();
        private readonly Dictionary<string, MediaFile> media = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>Raised when an agent's message is recorded (the chat socket delivers it).</summary>
        public event Action<ChatSession, ChatMessage> AgentMessagePosted;
        /// <summary>Raised when an agent ends a session.</summary>
        public event Action<ChatSession> ChatEnded;

        private class Seed
        {
            public Tenant Tenant { get; set; }
            public List<ServiceAccount> ServiceAccounts { get; set; }
            public CallCentreAgent CallCentre { get; set; }
            public List<Product> Products { get; set; }
            public List<Member> Members { get; set; }
            public List<Policy> Policies { get; set; }
            public List<DriversLicence> DriversLicences { get; set; }
            public List<VehicleLicence> VehicleLicences { get; set; }
            public List<ChatSession> ChatSessions { get; set; }
        }

        public static ServerState Load(string seedPath)
        {
            var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath),
                new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip });
            var state = new ServerState
            {
                Tenant = seed.Tenant,
                CallCentre = seed.CallCentre ?? new CallCentreAgent { AgentId = "1", AgentName = "Agent" },
                serviceAccounts = seed.ServiceAccounts ?? new(),
                products = seed.Products ?? new(),
                members = seed.Members ?? new(),
                policies = seed.Policies ?? new(),
                driversLicences = seed.DriversLicences ?? new(),
                vehicleLicences = seed.VehicleLicences ?? new(),
                chatSessions = seed.ChatSessions ?? new(),
            };
            state.nextPersonId = state.members.Select(m => m.Id).DefaultIfEmpty(1000).Max() + 1;
            state.nextLicenceId = state.driversLicences.Select(l => l.Id).Concat(state.vehicleLicences.Select(l => l.Id)).DefaultIfEmpty(500).Max() + 1;
            state.nextChatId = state.chatSessions.Select(c => c.Id).DefaultIfEmpty(70000).Max() + 1;
            return state;
        }

        private static List<T> Copy<T>(object gate, List<T> list)
        {
            lock (gate) return list.ToList();
        }

        public IReadOnlyList<Product> Products => Copy(gate, products);
        public IReadOnlyList<Member> Members => Copy(gate, members);
        public IReadOnlyList<Policy> Policies => Copy(gate, policies);
        public IReadOnlyList<DriversLicence> DriversLicences => Copy(gate, driversLicences);
        public IReadOnlyList<VehicleLicence> VehicleLicences => Copy(gate, vehicleLicences);
        public IReadOnlyList<PanicRecord> Panics => Copy(gate, panics);
        public IReadOnlyList<ClaimRecord> Claims => Copy(gate, claims);
        public IReadOnlyList<ChatSession> ChatSessions => Copy(gate, chatSessions);
        public IReadOnlyList<SmsRecord> SentSms => Copy(gate, sms);
        public IReadOnlyList<IssuedToken> Tokens => Copy(gate, tokens);

        // ---- members ----

        public Member FindMember(int id)
        {
            lock (gate) return members.FirstOrDefault(m => m.Id == id);
        }

        /// <summary>The member whose policies and products a person shares: the person, or a dependant's main member.</summary>
        public Member PolicyHolderOf(int personId)
        {
            lock (gate)
            {
                var person = members.FirstOrDefault(m => m.Id == personId);
                if (person != null && person.IsDependant)
                    return members.FirstOrDefault(m => m.Id == person.MainMemberId);
                return person;
            }
        }

        public static string NormalisePhone(string phone)
        {
            if (string.IsNullOrWhiteSpace(phone)) return "";
            var digits = new string(phone.Where(c => char.IsDigit(c) || c == '+').ToArray());
            if (digits.StartsWith("+27")) digits = "0" + digits.Substring(3);
            else if (digits.StartsWith("27") && digits.Length == 11) digits = "0" + digits.Substring(2);
            return digits;
        }

        /// <summary>The person whose mobile number, e-mail address or ID number is the keyword.</summary>
        public Member FindByKeyword(string keyword)
        {
            if (string.IsNullOrWhiteSpace(keyword)) return null;
            var k = keyword.Trim();
            var phone = NormalisePhone(k);
            var idNumber = k.Replace(" ", "");
            lock (gate)
            {
                return members.FirstOrDefault(m => !string.IsNullOrEmpty(m.Email) && string.Equals(m.Email, k, StringComparison.OrdinalIgnoreCase))
                    ?? members.FirstOrDefault(m => !string.IsNullOrEmpty(m.IdNumber) && m.IdNumber == idNumber)
                    ?? (phone.Length >= 9 ? members.FirstOrDefault(m => NormalisePhone(m.Mobile) == phone) : null);
            }
        }

        public List<Member> DependantsOf(int memberId)
        {
            lock (gate) return members.Where(m => m.IsDependant && m.MainMemberId == memberId).ToList();
        }

        /// <summary>Another person already registered with this mobile, e-mail or ID number, or null.</summary>
        public string Clash(int personId, string mobile, string email, string idNumber)
        {
            lock (gate)
            {
                foreach (var m in members.Where(m => m.Id != personId))
                {
                    if (!string.IsNullOrWhiteSpace(mobile) && NormalisePhone(m.Mobile) == NormalisePhone(mobile))
                        return $"The mobile number {mobile} is already registered to another member.";
                    if (!string.IsNullOrWhiteSpace(email) && string.Equals(m.Email, email.Trim(), StringComparison.OrdinalIgnoreCase))
                        return $"The e-mail address {email} is already registered to another member.";
                    if (!string.IsNullOrWhiteSpace(idNumber) && m.IdNumber == idNumber.Trim())
                        return $"The ID number {idNumber} is already registered to another member.";
                }
                return null;
            }
        }

        public Member AddDependant(Member mainMember, Member dependant)
        {
            lock (gate)
            {
                dependant.Id = nextPersonId++;
                dependant.IsDependant = true;
                dependant.MainMemberId = mainMember.Id;
                dependant.ProgrammeIds = mainMember.ProgrammeIds.ToList();
                dependant.PolicyNumber = mainMember.PolicyNumber;
                dependant.Address ??= mainMember.Address;
                members.Add(dependant);
                return dependant;
            }
        }

        /// <summary>Runs a change to a person under the state's lock.</summary>
        public void Update(Member member, Action<Member> change)
        {
            lock (gate) change(member);
        }

        // ---- log-in ----

        public bool IsServiceAccount(string username, string password)
        {
            lock (gate) return serviceAccounts.Any(a => a.Username == username && a.Password == password);
        }

        public IssuedToken IssueToken(string subject, int memberId)
        {
            var token = new IssuedToken
            {
                AccessToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant(),
                Subject = subject,
                MemberId = memberId,
                ExpiresAt = DateTime.UtcNow + TokenLifetime,
            };
            lock (gate) tokens.Add(token);
            return token;
        }

        /// <summary>Makes a fresh six-digit code for the member and records the SMS that carries it.</summary>
        public SmsRecord SendOtp(Member member)
        {
            lock (gate)
            {
                otps.RemoveAll(o => o.MemberId == member.Id || o.ExpiresAt < DateTime.UtcNow);
                string code;
                do code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
                while (otps.Any(o => o.Code == code));
                otps.Add(new OtpRecord { Code = code, MemberId = member.Id, ExpiresAt = DateTime.UtcNow + OtpLifetime });
                var record = new SmsRecord
                {
                    SentAt = DateTime.Now,
                    MemberId = member.Id,
                    To = member.Mobile,
                    Code = code,
                    Text = $"your DorvoRix one-time code is {code}",
                };
                sms.Add(record);
                return record;
            }
        }

        /// <summary>The member a pending, unexpired code belongs to (the code is used up), or null.</summary>
        public Member RedeemOtp(string code)
        {
            if (string.IsNullOrWhiteSpace(code)) return null;
            lock (gate)
            {
                var otp = otps.FirstOrDefault(o => o.Code == code.Trim() && o.ExpiresAt >= DateTime.UtcNow);
                if (otp == null) return null;
                otps.Remove(otp);
                return members.FirstOrDefault(m => m.Id == otp.MemberId);
            }
        }

        /// <summary>The code of the last SMS sent to a member (for tests), or null.</summary>
        public string LastOtpFor(int memberId)
        {
            lock (gate) return sms.LastOrDefault(s => s.MemberId == memberId)?.Code;
        }

        // ---- products, policies ----

        public List<Product> ProductsFor(Member holder)
        {
            lock (gate) return products.Where(p => holder.ProgrammeIds.Contains(p.ProgrammeId)).ToList();
        }

        public Product FindProduct(int productId)
        {
            lock (gate) return products.FirstOrDefault(p => p.ProductId == productId);
        }

        public List<Policy> PoliciesOf(int memberId, string adminSystem)
        {
            lock (gate) return policies.Where(p => p.MemberId == memberId && p.AdminSystem == adminSystem).ToList();
        }

        public Policy FindPolicy(string policyNo)
        {
            lock (gate) return policies.FirstOrDefault(p => string.Equals(p.PolicyNo, policyNo?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        // ---- panics, claims ----

        public PanicRecord AddPanic(PanicRecord panic)
        {
            lock (gate)
            {
                panic.Id = nextPanicId++;
                panic.ReceivedAt = DateTime.Now;
                panics.Add(panic);
                return panic;
            }
        }

        public ClaimRecord AddClaim(ClaimRecord claim, string referencePrefix)
        {
            lock (gate)
            {
                claim.Id = nextClaimId++;
                claim.ReferenceNumber = $"{referencePrefix}{claim.Id:D6}";
                claim.ReceivedAt = DateTime.UtcNow;
                claims.Add(claim);
                return claim;
            }
        }

        // ---- licences ----

        /// <summary>Stores a scanned driver's licence; a licence with the same ID and certificate number is replaced. True if new.</summary>
        public bool SaveDriversLicence(DriversLicence licence)
        {
            lock (gate)
            {
                var old = driversLicences.FirstOrDefault(l => l.MemberId == licence.MemberId && l.IdNumber == licence.IdNumber && l.CertificateNumber == licence.CertificateNumber);
                licence.Id = old?.Id ?? nextLicenceId++;
                if (old != null) driversLicences[driversLicences.IndexOf(old)] = licence;
                else driversLicences.Add(licence);
                return old == null;
            }
        }

        /// <summary>Stores a scanned vehicle licence; one with the same register number is replaced. True if new.</summary>
        public bool SaveVehicleLicence(VehicleLicence licence)
        {
            lock (gate)
            {
                var old = vehicleLicences.FirstOrDefault(l => l.MemberId == licence.MemberId && l.RegisterNumber == licence.RegisterNumber);
                licence.Id = old?.Id ?? nextLicenceId++;
                if (old != null) vehicleLicences[vehicleLicences.IndexOf(old)] = licence;
                else vehicleLicences.Add(licence);
                return old == null;
            }
        }

        public List<DriversLicence> DriversLicencesOf(int userId)
        {
            lock (gate) return driversLicences.Where(l => l.MemberId == userId).ToList();
        }

        public List<VehicleLicence> VehicleLicencesOf(int userId)
        {
            lock (gate) return vehicleLicences.Where(l => l.MemberId == userId).ToList();
        }

        public bool DeleteLicence(int id)
        {
            lock (gate) return driversLicences.RemoveAll(l => l.Id == id) + vehicleLicences.RemoveAll(l => l.Id == id) > 0;
        }

        // ---- media ----

        /// <summary>Stores a picture under media_files/Tenants/{tenant}/avatars/ and returns its path below BaseImageUrl.</summary>
        public string SaveAvatar(int personId, byte[] bytes, string contentType, string extension)
        {
            lock (gate)
            {
                var relative = $"avatars/{personId}-{nextMediaId++}.{extension}";
                var path = $"Tenants/{Tenant.Id}/{relative}";
                media[path] = new MediaFile { Path = path, Bytes = bytes, ContentType = contentType };
                return relative;
            }
        }

        public MediaFile FindMedia(string path)
        {
            lock (gate) return media.TryGetValue(path ?? "", out var file) ? file : null;
        }

        // ---- chat ----

        public ChatSession OpenSessionOf(int memberId)
        {
            lock (gate) return chatSessions.LastOrDefault(c => c.MemberId == memberId && c.IsOpen);
        }

        public ChatSession FindSession(int sessionId)
        {
            lock (gate) return chatSessions.FirstOrDefault(c => c.Id == sessionId);
        }

        /// <summary>The member's open session, or a new one (a member's chat request).</summary>
        public ChatSession OpenChat(int memberId, string mobile, string lat, string lng)
        {
            lock (gate)
            {
                var session = chatSessions.LastOrDefault(c => c.MemberId == memberId && c.IsOpen);
                if (session == null)
                {
                    session = new ChatSession { Id = nextChatId++, MemberId = memberId, StartedAt = DateTime.Now };
                    chatSessions.Add(session);
                }
                session.MemberMobile = string.IsNullOrEmpty(mobile) ? session.MemberMobile : mobile;
                session.Lat = lat ?? session.Lat;
                session.Lng = lng ?? session.Lng;
                return session;
            }
        }

        /// <summary>Records a member's message in their open session with that id; null if there is none.</summary>
        public ChatMessage MemberMessage(int memberId, int sessionId, string text, string senderName)
        {
            lock (gate)
            {
                var session = chatSessions.FirstOrDefault(c => c.Id == sessionId && c.MemberId == memberId && c.IsOpen);
                if (session == null) return null;
                var message = new ChatMessage { Type = "M", Text = text, SentAt = DateTime.Now, SenderId = memberId.ToString(), SenderName = senderName };
                session.Messages.Add(message);
                return message;
            }
        }

        /// <summary>The call-centre agent answers the member's open session; null if the member has none.</summary>
        public ChatMessage AgentReply(int memberId, string text, string agentId = null, string agentName = null)
        {
            ChatSession session;
            ChatMessage message;
            lock (gate)
            {
                session = chatSessions.LastOrDefault(c => c.MemberId == memberId && c.IsOpen);
                if (session == null) return null;
                session.AgentId ??= string.IsNullOrWhiteSpace(agentId) ? CallCentre.AgentId : agentId;
                session.AgentName ??= string.IsNullOrWhiteSpace(agentName) ? CallCentre.AgentName : agentName;
                message = new ChatMessage { Type = "A", Text = text, SentAt = DateTime.Now, SenderId = session.AgentId, SenderName = session.AgentName, Delivered = false };
                session.Messages.Add(message);
            }
            AgentMessagePosted?.Invoke(session, message);
            return message;
        }

        /// <summary>Ends the member's open session, which then shows in ChatHistory; null if there is none.</summary>
        public ChatSession EndChat(int memberId)
        {
            ChatSession session;
            lock (gate)
            {
                session = chatSessions.LastOrDefault(c => c.MemberId == memberId && c.IsOpen);
                if (session == null) return null;
                session.EndedAt = DateTime.Now;
            }
            ChatEnded?.Invoke(session);
            return session;
        }

        /// <summary>The messages of the member's open session, else of their latest one.</summary>
        public List<ChatMessage> ChatMessagesOf(int memberId)
        {
            lock (gate)
            {
                var session = chatSessions.LastOrDefault(c => c.MemberId == memberId && c.IsOpen)
                    ?? chatSessions.LastOrDefault(c => c.MemberId == memberId);
                return session?.Messages.ToList() ?? new List<ChatMessage>();
            }
        }

        public List<ChatSession> EndedSessionsOf(int memberId)
        {
            lock (gate) return chatSessions.Where(c => c.MemberId == memberId && !c.IsOpen).OrderByDescending(c => c.StartedAt).ToList();
        }

        /// <summary>Agent messages of a session not yet sent over a socket; they are marked sent.</summary>
        public List<ChatMessage> TakeUndelivered(ChatSession session)
        {
            lock (gate)
            {
                var pending = session.Messages.Where(m => m.Type == "A" && !m.Delivered).ToList();
                pending.ForEach(m => m.Delivered = true);
                return pending;
            }
        }

        public void MarkDelivered(ChatMessage message)
        {
            lock (gate) message.Delivered = true;
        }
    }
}
