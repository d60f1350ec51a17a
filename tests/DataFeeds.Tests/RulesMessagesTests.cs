/*
 * Serialises protobuf messages to memory with protobuf-net and reads them back. The test checks
 * that nested messages, repeated strings and numbers, and a timestamp survive, and that a field
 * which was never set comes back null.
 */
using System.IO;
using ProtoBuf;
using rules;
using Xunit;

namespace DataFeeds.Tests
{
    public class RulesMessagesTests
    {
        static T RoundTrip<T>(T message)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, message);
                // The stream is rewound first; read from its end, Deserialize would see no data.
                stream.Position = 0;
                return Serializer.Deserialize<T>(stream);
            }
        }

        [Fact]
        public void RuleRequestAndListResultRoundTrip()
        {
            var definition = new RuleDefinition { rule_id = "r1", expiration_utc_time = new google.protobuf.Timestamp { seconds = 1700000000 } };
            definition.rule_tag.Add("alerts");
            definition.order_event_rule = new OrderEventRule();
            // The enum is stored as a plain uint in a repeated field, and the check below compares
            // it as a number.
            definition.order_event_rule.order_status.Add((uint)shared.OrderStatus.Status.FILLED);
            var request = RoundTrip(new RuleRequest { request_id = "7", set_rule_request = new SetRuleRequest { rule_definition = definition } });

            var back = request.set_rule_request.rule_definition;
            Assert.Equal("7", request.request_id);
            // Only the set request was filled, so the delete request comes back null.
            Assert.Null(request.delete_rule_request);
            Assert.Equal("r1", back.rule_id);
            Assert.Equal(new[] { "alerts" }, back.rule_tag);
            Assert.Equal(1700000000, back.expiration_utc_time.seconds);
            Assert.Equal(new uint[] { 8 }, back.order_event_rule.order_status);

            var result = new RuleResult { request_id = "8", result_code = (uint)RuleResult.ResultCode.SUCCESS, rules_list_result = new RulesListResult() };
            // The same definition is nested inside a list result, so repeated messages that
            // themselves hold repeated fields are round-tripped too.
            result.rules_list_result.rule_definition.Add(definition);
            result = RoundTrip(result);
            Assert.Equal("r1", Assert.Single(result.rules_list_result.rule_definition).rule_id);
        }
    }
}
