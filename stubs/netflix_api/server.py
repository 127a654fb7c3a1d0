#!/usr/bin/env python3
"""Stand-in for the Netflix API, which no longer exists: a small working server on this machine.

Serves data.json (the registered application, users, titles) with OAuth 1.0a: request tokens, a
sign-in page that authorizes them, access tokens; every API call's consumer key, token and HMAC-SHA1
signature are checked (401 otherwise). Usage: server.py [port] (binds 127.0.0.1, default 8765).
"""
import base64, hashlib, hmac, html, json, os, secrets, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, quote, urlsplit
from xml.etree.ElementTree import Element, SubElement, tostring

DATA = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'data.json')))
APP = DATA['application']
USERS = {u['user_id']: u for u in DATA['users']}
TITLES = DATA['titles']
REQUEST_TOKENS = {}  # token -> {'secret', 'user_id' once signed in}
ACCESS_TOKENS = {t['token']: t for t in DATA['access_tokens']}
NS = 'http://schemas.netflix.com/'
GENRES = 'http://api-public.netflix.com/categories/genres'
QUALITY = 'http://api-public.netflix.com/categories/title_formats/quality'


def enc(s):
    return quote(s, safe='-._~')


def link(parent, rel, href, title=''):
    return SubElement(parent, 'link', rel=rel, href=href, title=title)


class Api(BaseHTTPRequestHandler):
    def reply(self, code, body, kind='text/xml'):
        data = body if isinstance(body, bytes) else body.encode()
        self.send_response(code)
        self.send_header('Content-Type', kind)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def signed(self, params, token_secret):
        """True when the call carries the application's key and a valid signature."""
        if params.get('oauth_consumer_key') != APP['consumer_key'] or 'oauth_signature' not in params:
            return False
        pairs = sorted((enc(k), enc(v)) for k, v in params.items() if k != 'oauth_signature')
        base = '&'.join(['GET', enc(self.base_url + self.path.split('?')[0]), enc('&'.join(k + '=' + v for k, v in pairs))])
        key = (enc(APP['consumer_secret']) + '&' + enc(token_secret)).encode()
        expected = base64.b64encode(hmac.new(key, base.encode(), hashlib.sha1).digest()).decode()
        return hmac.compare_digest(expected, params['oauth_signature'])

    def do_GET(self):
        self.base_url = 'http://' + self.headers['Host']
        url = urlsplit(self.path)
        q = dict(parse_qsl(url.query, keep_blank_values=True))
        parts = url.path.strip('/').split('/')
        if parts[0] == 'boxart':
            return self.reply(200, open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'boxart.png'), 'rb').read(), 'image/png')
        if url.path == '/oauth/login':
            return self.login_page(q.get('oauth_token', ''))
        if url.path == '/oauth/request_token':
            return self.request_token(q)
        if url.path == '/oauth/access_token':
            return self.access_token(q)
        token = ACCESS_TOKENS.get(q.get('oauth_token'))
        if not token or not self.signed(q, token['secret']):
            return self.reply(401, '<status><status_code>401</status_code><message>Invalid signature or token</message></status>')
        if parts[0] == 'users':
            if len(parts) < 2 or parts[1] != token['user_id']:
                return self.reply(401, '<status><status_code>401</status_code><message>Not this user</message></status>')
            return self.user(USERS[parts[1]], parts[2:], q)
        if parts[:2] == ['catalog', 'titles']:
            return self.catalog(parts[2:], q)
        self.reply(404, '<status><status_code>404</status_code></status>')

    def request_token(self, q):
        if not self.signed(q, ''):
            return self.reply(401, 'invalid consumer', 'text/plain')
        token, secret = secrets.token_hex(8), secrets.token_hex(8)
        REQUEST_TOKENS[token] = {'secret': secret}
        body = 'oauth_token=%s&oauth_token_secret=%s&application_name=%s&login_url=%s' % (
            token, secret, enc(APP['name']), enc(self.base_url + '/oauth/login?oauth_token=' + token))
        self.reply(200, body, 'text/plain')

    def access_token(self, q):
        rt = REQUEST_TOKENS.get(q.get('oauth_token'))
        if not rt or 'user_id' not in rt or not self.signed(q, rt['secret']):
            return self.reply(401, 'request token not authorized', 'text/plain')
        del REQUEST_TOKENS[q['oauth_token']]
        token = {'token': secrets.token_hex(12), 'secret': secrets.token_hex(12), 'user_id': rt['user_id']}
        ACCESS_TOKENS[token['token']] = token
        self.reply(200, 'oauth_token=%(token)s&oauth_token_secret=%(secret)s&user_id=%(user_id)s' % token, 'text/plain')

    def login_page(self, token, message=''):
        self.reply(200, '<html><body><h1>Sign in to %s</h1><p>%s</p><form method="post" action="/oauth/login">'
                   '<input type="hidden" name="oauth_token" value="%s">Email <input name="login"> Password '
                   '<input type="password" name="password"><input type="submit" value="Sign in"></form></body></html>'
                   % (html.escape(APP['name']), message, html.escape(token)), 'text/html')

    def do_POST(self):
        form = dict(parse_qsl(self.rfile.read(int(self.headers.get('Content-Length', 0))).decode()))
        rt = REQUEST_TOKENS.get(form.get('oauth_token'))
        user = next((u for u in USERS.values() if u['login'] == form.get('login') and u['password'] == form.get('password')), None)
        if not rt or not user:
            return self.login_page(form.get('oauth_token', ''), 'Wrong email, password or token.')
        rt['user_id'] = user['user_id']
        self.reply(200, '<html><body>Signed in. You can close this window.</body></html>', 'text/html')

    def user(self, user, rest, q):
        if not rest:
            root = Element('user')
            for key in ('user_id', 'first_name', 'last_name'):
                SubElement(root, key).text = user[key]
        elif rest == ['queues', 'instant']:
            root = self.page('queue', user['instant_queue'], q, NS + 'queues.instant/item',
                             self.base_url + '/users/%s/queues/instant/available/' % user['user_id'])
        elif rest == ['recommendations']:
            root = self.page('catalog_titles', user['recommendations'], q)
        else:
            return self.reply(404, '<status><status_code>404</status_code></status>')
        self.reply(200, tostring(root))

    def page(self, name, ids, q, rel=NS + 'catalog/title', prefix=None):
        """A list of title links, paged with start_index and max_results."""
        start, count = int(q.get('start_index', 0)), int(q.get('max_results', 25))
        root = Element(name)
        SubElement(root, 'number_of_results').text = str(len(ids))
        SubElement(root, 'start_index').text = str(start)
        for i, num in enumerate(ids[start:start + count]):
            kind = next(k for k in TITLES if k.endswith('/' + num))
            href = prefix + '%d/%s' % (start + i + 1, num) if prefix else self.base_url + '/catalog/titles/' + kind
            link(root, rel, href, TITLES[kind]['title'])
        return root

    def catalog(self, rest, q):
        key = '/'.join(rest[:2])
        if not rest:
            term = q.get('term', '').lower()
            ids = [k.split('/')[1] for k, t in TITLES.items() if term and term in t['title'].lower()]
            return self.reply(200, tostring(self.page('catalog_titles', ids, q)))
        if key not in TITLES:
            return self.reply(404, '<status><status_code>404</status_code><message>Title not found</message></status>')
        if rest[2:] == ['episodes'] and 'episodes' in TITLES[key]:
            root = Element('programs')
            for e in TITLES[key]['episodes']:
                item = self.title(SubElement(SubElement(root, 'program'), 'catalog_title'), 'programs/' + e['id'], TITLES[key],
                                  '%s: Season %s: %s' % (TITLES[key]['title'], e['season'], e['title']), e['title'])
                SubElement(item, 'season_number').text = e['season']
            return self.reply(200, tostring(root))
        if rest[2:]:
            return self.reply(404, '<status><status_code>404</status_code></status>')
        self.reply(200, tostring(self.title(Element('catalog_title'), key, TITLES[key], TITLES[key]['title'])))

    def title(self, root, key, t, regular, short=None):
        href = self.base_url + '/catalog/titles/' + key
        SubElement(root, 'id').text = href
        title = SubElement(root, 'title', regular=regular)
        if short:
            title.set('episode_short_raw', short)
        if 'year' in t:
            SubElement(root, 'release_year').text = t['year']
        for g in t['genres']:
            SubElement(root, 'category', scheme=GENRES, label=g)
        SubElement(root, 'average_rating').text = t['rating']
        SubElement(link(root, NS + 'catalog/titles/synopsis', href + '/synopsis', 'synopsis'), 'synopsis').text = t['synopsis']
        art = SubElement(link(root, NS + 'catalog/titles/box_art', href + '/box_art', 'box art'), 'box_art')
        for width in (110, 150):
            SubElement(art, 'link', href='%s/boxart/%s_%d.png' % (self.base_url, key.split('/')[-1], width), width=str(width))
        for rel, names in ((r, n) for r, n in (('cast', t['cast']), ('directors', t['directors'])) if n):
            people = SubElement(link(root, NS + 'catalog/people.' + rel, href + '/' + rel, rel), 'people')
            for n in names:
                link(people, NS + 'catalog/person', self.base_url + '/catalog/people/' + enc(n), n)
        formats = SubElement(link(root, NS + 'catalog/titles/format_availability', href + '/format_availability'), 'delivery_formats')
        available = SubElement(formats, 'availability', available_from='1262304000', available_until='4102444800')
        SubElement(SubElement(available, 'category', label='instant'), 'category', scheme=QUALITY, label=t['quality'])
        SubElement(available, 'runtime').text = str(t['runtime'])
        link(root, NS + 'catalog/title/ref.tiny', self.base_url + '/t/' + key.split('/')[-1], 'web page')
        if 'episodes' in t:
            link(root, NS + 'catalog/titles.programs', href + '/episodes', 'episodes')
        return root

    def log_message(self, fmt, *args):
        sys.stderr.write('[api] ' + fmt % args + '\n')


if __name__ == '__main__':
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    print('Netflix API stand-in on http://127.0.0.1:%d' % port, flush=True)
    ThreadingHTTPServer(('127.0.0.1', port), Api).serve_forever()
